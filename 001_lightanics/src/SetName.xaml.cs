using System.Windows;

namespace lightani
{
    /// <summary>
    /// Interaction logic for SetName.xaml
    /// </summary>
    public partial class SetName : Window
    {
        public SetName()
        {
            InitializeComponent();
        }

        // hands the channel name to the window that asked for it
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Any owner other than SetChannel is cast to ChannelSettings, so this dialog needs one
            // of those two as owner.
            if (Owner is SetChannel)
                ((SetChannel)Owner).addChannel(tboxName.Text);
            else
                ((ChannelSettings)Owner).addChannel(tboxName.Text);
            Close();
        }
    }
}
