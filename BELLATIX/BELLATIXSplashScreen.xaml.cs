/*
 * Closes the splash window on its own about two seconds after it is built, driven by a one-second
 * DispatcherTimer started in the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Effects;


namespace BELLATIX
{
    public partial class BELLATIXSplashScreen : Window
    {
        private int counter;

        public bool b;

        private DispatcherTimer myTimer = new DispatcherTimer();
        public BELLATIXSplashScreen()
        {
            InitializeComponent();            
            myTimer.Tick += new EventHandler(myTimer_Tick);
            myTimer.Interval = TimeSpan.FromSeconds(1);
            myTimer.Start();

            
        }
        void myTimer_Tick(object sender, EventArgs e)
        {
            // The first two ticks raise counter from 0 to 2, and the second tick closes the window
            // and stops the timer, so no later ticks arrive.
            if (counter < 2)
            {
                myTimer.IsEnabled = true;
                this.counter++;
            }
            if (counter==2)
            {
                this.Close();
                myTimer.IsEnabled = false; 
            }            
        }
    }
}
