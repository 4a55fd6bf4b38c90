/*
 * Plain data record: step number, two times, PWM level and gradient, with settable properties and
 * a parameterless constructor.
 */
using System.IO.Compression;
using System.Windows;
using System.Xml.Serialization;

namespace lightani {
    public class Event {
        public int  Step { get; set; }
        public double ATime { get; set; }
        public double RTime { get; set; }
        public int PWM { get; set; }
        public int Gradient { get; set; }

        public Event() {
        }
    }
}
