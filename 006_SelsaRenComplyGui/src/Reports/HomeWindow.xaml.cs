/*
 * Hosts a Home control and keeps the window title equal to the selected tab's header, set at
 * construction and on each ContentChanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Reports
{
    public partial class HomeWindow : Window
    {
        public HomeWindow()
        {
            InitializeComponent();
            
			Title = home.ContentTitle;

            home.ContentChanged += home_ContentChanged;
        }

	    void home_ContentChanged(object sender, string contentTitle)
	    {
		    Title = contentTitle;
	    }
    }
}
