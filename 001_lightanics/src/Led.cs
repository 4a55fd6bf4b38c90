/*
 * Pairs an LED's grid position, group, number, PWM and inversion settings with the WPF button that
 * draws it; the constructor sizes, spaces and colours that button from a MainWindow instance's
 * ledHeight, ledWidth and ledColor.
 */
using System.Windows.Controls;
using System.Windows;

namespace lightani
{
    public class Led
    {
        public int group { get; set; }
        public int pwm { get; set; }

        public int col { get; set; }
        public int row { get; set; }
        public int number { get; set; }

        public bool inverted { get; set; }
        public int targetValueAtStartUp { get; set; } = 0;

        MainWindow mainWindowInstance = new MainWindow();

        
        public Button butt = new Button();

        public Led()
        {
            butt.Height = mainWindowInstance.ledHeight;
            butt.Width = mainWindowInstance.ledWidth;
            butt.Margin = new Thickness(5);
            butt.Background = mainWindowInstance.ledColor;

        }
    }
}
