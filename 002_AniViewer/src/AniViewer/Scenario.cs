/*
 * Plain holder for a scenario's name, decription and priority.
 */
namespace AniViewer
{
    class Scenario
    {
        public string name { get; set; }
        public string decription { get; set; }
        public int priority { get; set; }

        public Scenario()
        {

        }
    }
}
