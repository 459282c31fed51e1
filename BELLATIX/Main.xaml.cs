/*
 * Main window that hosts the loaded user control and the shared document and graphics singletons.
 * The constructor loads the control and fetches both singletons. Loaded shows the splash screen.
 * Closing asks whether to save unsaved edits, which other windows record in the static
 * PileGroupAnalysisDocuments.checkedit. SizeChanged resizes the drawing panel and rebuilds the
 * graphics against it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvnoDor;

using Microsoft.Win32;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for Main.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Shared document reference, set to null in Window_Loaded and fetched again in
        /// Window_Closing, so code that runs in between cannot rely on it.
        /// </summary>
        public PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        BELLATIXGraphicsST _BELLATIXGraphics;

        

        /// <summary>
        /// Last actual height and width of the main window, updated only when resizing is enabled.
        /// </summary>
        public double h, w;
        


        public Window1()
        {       
            InitializeComponent();

            // Loads the XAML user control at run time from a relative URI and places it in the
            // first tab.
            SESTab1.Content = Application.LoadComponent(new Uri("BELLATIXUserControl.xaml", UriKind.Relative));

            
       
            m_PileGroupAnalysisDocuments  = PileGroupAnalysisDocuments.Instance;

            this.Title = "Pile Group Analysis";
            
           _BELLATIXGraphics = BELLATIXGraphicsST.Instance;    

        }

          
        /// <summary>
        /// Show is not modal, so the splash screen opens and this handler returns at once.
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {

            BELLATIXSplashScreen dialog = new BELLATIXSplashScreen();
            dialog.Show(); 

            m_PileGroupAnalysisDocuments = null;
             
        }

        /// <summary>
        /// Acts only when there are unsaved edits. The dialog's button codes are 1 save, 2 discard,
        /// and 3 or 0 cancel. Any other code leaves e.Cancel unset, so the window closes.
        /// </summary>
        void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (PileGroupAnalysisDocuments.checkedit == true)
            {
                m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
                messageall dlg = new messageall("Do you want to save the changes made in file?");
                dlg.Owner = Application.Current.MainWindow;
                dlg.Title = "Close";
                dlg.ShowDialog();
                int ModalDialogResult = dlg.whichBtnClick();
                if (ModalDialogResult == 1)
                {
                    // "New" means the document has no file yet, so a path is requested first.
                    if (BELLATIXUserControl.NameFile == "New")
                    {
                        // Create SaveFileDialog 
                        SaveFileDialog dlg1 = new SaveFileDialog();
                        
                        // Set filter for file extension 
                        dlg1.Filter = "Group Pile Analysis and Design Files (*.bellatix)|*.bellatix";
                        dlg1.Title = "Save";
                        string file;
                        file = "Default.bellatix";
                        string[] titlename;

                        
                        // The suggested name is the window title up to its first dot; for example,
                        // "Bridge.bellatix" gives "Bridge".
                        titlename= Application.Current.MainWindow.Title.Split('.');
                        dlg1.FileName = titlename[0];

                        


                        // Display SaveFileDialog by calling ShowDialog method 
                        Nullable<bool> result = dlg1.ShowDialog();


                        // Save to the selected file name 
                        if (result == true)
                        {
                            // After the write, the chosen path becomes the current file name, the
                            // edit flag is cleared and the temp file is removed.
                            file = dlg1.FileName;
            
                            InputDataWriter MyInputFile;
                            MyInputFile = new InputDataWriter(file);
                            MyInputFile.WriteInputData();
                            
                            BELLATIXUserControl.NameFile = file;


                            PileGroupAnalysisDocuments.checkedit = false;
                            Utils.DeleteTempFile();

                        }
                        else
                        { 
                            // Dismissing the save dialog keeps the window open, with checkedit
                            // still true and the temp file kept.
                            e.Cancel = true;
                        }


                    }
                    else
                    {
                        // The document already has a file, so it is overwritten in place with no
                        // prompt.
                        InputDataWriter MyInputFile;
                         MyInputFile = new InputDataWriter(BELLATIXUserControl.NameFile);
                        MyInputFile.WriteInputData();

                        PileGroupAnalysisDocuments.checkedit = false;
                        Utils.DeleteTempFile();

                    }


                }
                else if (ModalDialogResult == 2)
                {
                    // Discarding removes the temp file and lets the window close with the edits
                    // lost.
                    Utils.DeleteTempFile();
                }
                else if (ModalDialogResult == 3 || ModalDialogResult == 0)
                {
                    // Closing is cancelled, but the temp file is still deleted while the edit flag
                    // stays set.
                    e.Cancel = true;
                    Utils.DeleteTempFile();

                }

            }
        }
        /// <summary>
        /// Runs only when canresize is true. The panel is kept 180 narrower and 80 shorter than the
        /// window; for example, a 1024 by 768 window gives an 844 by 688 panel. Graphics are
        /// released and then initialized again on the panel's handle, so drawing is rebuilt at the
        /// new size.
        /// </summary>
        void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (PileGroupAnalysisDocuments.canresize == true)
            {
                h = Application.Current.MainWindow.ActualHeight;
                w = Application.Current.MainWindow.ActualWidth;

    
               
                // The casts truncate the fractional part of ActualWidth and ActualHeight before
                // the margins are subtracted.
                PileGroupAnalysisDocuments.panelresize.Width = (int)w - 180;
                PileGroupAnalysisDocuments.panelresize.Height = (int)h - 80;
                _BELLATIXGraphics = BELLATIXGraphicsST.Instance;
                _BELLATIXGraphics.m_BELLATIXGraphics.ReleaseGraphics();
                _BELLATIXGraphics.m_BELLATIXGraphics.InitGraphics(PileGroupAnalysisDocuments.panelresize.Handle);
                  
              



               
            }
        }

    }
}
