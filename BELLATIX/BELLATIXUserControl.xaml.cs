/*
 * Serves as the main view of the pile group program: it loads the default project when shown and
 * handles the New, Open, Save, Save As and Set Defaults commands against the shared
 * PileGroupAnalysisDocuments instance. It also opens the input dialogs, runs a linear or
 * non-linear analysis through CreateInputFile and PrintReport, and draws the pile plot into a
 * hosted Windows Forms panel through the BELLATIXGraphicsST singleton. Static flags on
 * PileGroupAnalysisDocuments carry state between handlers: checkedit triggers the save prompt, and
 * bmpFlag, LoadbmpFlag and geometrybmpFlag make the paint handler show a bitmap instead of the
 * plot. Solve_obj is created lazily and reused for each pile_plot call. WindowsFormsHost_Loaded
 * must bind the graphics to DrawingPanel before painting can draw. Printing and DXF export
 * redirect the graphics elsewhere and then rebind them to DrawingPanel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Drawing;
using System.IO;
using System.Windows.Xps;
using System.Windows.Markup;
using System.Diagnostics;

using EvnoDor;
using Microsoft.DirectX.Direct3D;

namespace BELLATIX
{
    public partial class BELLATIXUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Static, so every instance of this control shares one current file path. It reads "New"
        /// until a file is opened or saved, and Save writes to it whenever the window title is not
        /// "Default".
        /// </summary>
        private static string m_NameFile = "New";
        private bool wait_window = true;

        /// <summary>
        /// Static accessor for m_NameFile. Open, Save and SaveAs set it to the full path they just
        /// read or wrote.
        /// </summary>
        public static string NameFile
        {
            get
            {
                return m_NameFile;
            }
            set
            {
                m_NameFile = value;
            }
        }

        /// <summary>
        /// Holds the shared document singleton. UserControl_Loaded sets it to null, and
        /// ReadFromDefaultFile assigns it again, so it is non-null again after loading. Several
        /// handlers fetch Instance again before using it.
        /// </summary>
        private PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;

        /// <summary>
        /// Graphics wrapper used for every pile_plot. Dxf_File_Click swaps it for a DXF-writing
        /// instance for one plot and then returns it to the screen instance.
        /// </summary>
        private BELLATIXGraphicsST _BELLATIXGraphics;

        /// <summary>
        /// A single PrintDocument reused by every print. Its PrintPage handler draws the image
        /// field captured by PrintBtn_Click.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDoc;

        /// <summary>
        /// Built on first use by any drawing path and kept afterwards. Open sets it back to null so
        /// that the next plot builds a new one.
        /// </summary>
        private Solve_Lsetup Solve_obj = null;



        /// <summary>
        /// On-screen render target. InitGraphics binds to its window handle when the host loads and
        /// again after each print or DXF export.
        /// </summary>
        System.Windows.Forms.Panel DrawingPanel;
        /// <summary>
        /// Off-screen render target for printing, sized from the primary screen rather than the
        /// window so the captured image is larger than the on-screen view.
        /// </summary>
        System.Windows.Forms.Panel PrintingPanel;
        /// <summary>
        /// The surface, stream and image from the last print are held in fields because PrintPage
        /// draws image after PrintBtn_Click returns. A GDI+ image made from a stream needs that
        /// stream open for as long as the image is used.
        /// </summary>
        Surface surf = null;
        Microsoft.DirectX.GraphicsStream grStream = null;
        System.Drawing.Image image = null;
        /// <summary>
        /// Copies of pile.pile_depth and pile.pile_iy taken by the solve handlers before an
        /// analysis. graphics_output and the callers write them back.
        /// </summary>
        double depth, iy;

        ProgressReport dlg;
        bool showing = false;
        /// <summary>
        /// Set to true by Plot_graphics_Click and overwritten by graphics_output with the analysis
        /// result.
        /// </summary>
        bool solved = false;


        /// <summary>
        /// The panels are looked up by their XAML names. An "as" cast yields null if the named
        /// element is not a Forms Panel. The graphics singleton is only fetched here;
        /// WindowsFormsHost_Loaded binds it to a window.
        /// </summary>
        public BELLATIXUserControl()
        {
            InitializeComponent();

            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            DrawingPanel = this.FindName("Graphicspanel") as System.Windows.Forms.Panel;
            PrintingPanel = this.FindName("Graphicspanel2") as System.Windows.Forms.Panel;
            _BELLATIXGraphics = BELLATIXGraphicsST.Instance;
            printDoc = new System.Drawing.Printing.PrintDocument();

        }



        #region File Options
        /// <summary>
        /// Reads default bellatix file when user control is loaded
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The field is cleared and then refilled inside ReadFromDefaultFile. The title is set
            // to the default name even when the default file is missing or fails to read.
            m_PileGroupAnalysisDocuments = null;

            //reading from default file
            ReadFromDefaultFile();

            Application.Current.MainWindow.Title = "Default.bellatix";

        }

        /// <summary>
        /// Creates a new File
        /// </summary>       
        private void New(object sender, RoutedEventArgs e)
        {
            // When checkedit marks unsaved edits, the user chooses. Yes saves first and then
            // continues, No continues without saving, and Cancel leaves the current project
            // untouched.
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            if (PileGroupAnalysisDocuments.checkedit)
            {
                MessageBoxResult Mbr = MessageBox.Show("Do you want to save the File?", "Message", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (Mbr == MessageBoxResult.Yes)
                {
                    Save(null, null);
                    PileGroupAnalysisDocuments.checkedit = false;
                }
                else if (Mbr == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            // Reloads the default file into the shared document. Its return value is ignored, so
            // the name and folder below are set even if no default file exists.
            Open(OpenMode.Default, "");

            m_PileGroupAnalysisDocuments.ProjectName = "Default";
            // A new project has no saved location yet, so report output falls back to the
            // program's startup folder.
            PileGroupAnalysisDocuments.RtfFilePath = System.Windows.Forms.Application.StartupPath;
            PileGroupAnalysisDocuments.checkedit = false;

            // Clearing the bitmap flags makes Graphicspanel_Paint draw the pile plot again.
            // Refreshing objforpanelpaint, which is DrawingPanel once the host has loaded, forces
            // that repaint. This same block appears in most handlers below.
            if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
            {
                PileGroupAnalysisDocuments.bmpFlag = false;
                PileGroupAnalysisDocuments.LoadbmpFlag = false;
                PileGroupAnalysisDocuments.geometrybmpFlag = false;
                m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();
            }
            DrawingPanel.Refresh();
        }

        /// <summary>
        /// Opens already existing File
        /// </summary>      
        private void OpenFile(object sender, RoutedEventArgs e)
        {
            // Runs the same save prompt as New. If the user cancels the file dialog inside Open,
            // the current data stays loaded, but the flags below are still cleared.
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            if (PileGroupAnalysisDocuments.checkedit)
            {
                MessageBoxResult Mbr = MessageBox.Show("Do you want to save the File?", "Message", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (Mbr == MessageBoxResult.Yes)
                {
                    Save(null, null);
                    PileGroupAnalysisDocuments.checkedit = false;
                }
                else if (Mbr == MessageBoxResult.Cancel)
                {
                    return;
                }
            }
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            Open(OpenMode.Open, "");

            if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
            {
                PileGroupAnalysisDocuments.bmpFlag = false;
                PileGroupAnalysisDocuments.LoadbmpFlag = false;
                PileGroupAnalysisDocuments.geometrybmpFlag = false;
                m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();
            }
            PileGroupAnalysisDocuments.checkedit = false;

        }

        /// <summary>
        /// Common function for New, Default and Open file functions
        /// </summary>
        /// <param name="mode">
        /// Mode can be Default(default bellatix file), Open(open any bellatix file)
        /// </param>
        /// <param name="strFileName">
        /// Strings which contains the file name
        /// </param>
        /// <returns>
        /// returns true is operation captured by function is successful
        /// </returns>
        private bool Open(OpenMode mode, string strFileName)
        {
            // checkedit is cleared before anything is read. result becomes true only when
            // ReadInputData finishes without throwing. Null_Structure is called on the shared
            // document before every read in this method.
            PileGroupAnalysisDocuments.checkedit = false;
            bool result = false;
            if (mode == OpenMode.Open)
            {
                // Uses the WPF OpenFileDialog, whose ShowDialog returns a nullable bool. Only
                // true, meaning a file was chosen, proceeds to read.
                Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
                ofd.Filter = "Pile Group Analysis Files (*.bellatix)|*.bellatix";
                ofd.Title = "Open";

                if (ofd.ShowDialog() == true)
                {
                    strFileName = ofd.FileName;
                    // In Open mode deleteT1 receives the process's current directory. In Default
                    // mode it receives the default file path.
                    PileGroupAnalysisDocuments.deleteT1 = Directory.GetCurrentDirectory();
                    InputDataReader objInputDataReader = new InputDataReader(strFileName);
                    try
                    {
                        m_PileGroupAnalysisDocuments.Null_Structure();
                        objInputDataReader.ReadInputData();
                        result = true;
                        NameFile = strFileName;
                        // The title becomes the last path segment, ProjectName becomes the text
                        // before its first dot ("a.b.bellatix" gives "a"), and RtfFilePath becomes the
                        // folder made by joining every segment except the last.
                        string[] pathParts = strFileName.Split('\\');
                        Application.Current.MainWindow.Title = pathParts[pathParts.GetLength(0) - 1];
                        string lastPart = pathParts[pathParts.Length - 1];
                        string[] nameParts = lastPart.Split('.');

                        PileGroupAnalysisDocuments.Instance.ProjectName = nameParts[0];
                        // Solve_obj is dropped so the next plot builds a new setup from the newly
                        // loaded data.
                        Solve_obj = null;
                        string folder = "";
                        folder += pathParts[0];
                        for (int part = 1; part < pathParts.Length - 1; part++)
                        {
                            folder = folder + '\\' + pathParts[part];
                        }
                        PileGroupAnalysisDocuments.RtfFilePath = folder;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error in reading file!\n" + ex.Message);
                    }


                }//end of if
            }//end of if
            else
            {
                // Any mode other than Open reads the default file, but only Default also sets the
                // title and deleteT1. A missing default file returns false here with no message.
                if (mode == OpenMode.Default)
                {
                    PileGroupAnalysisDocuments.deleteT1 = m_PileGroupAnalysisDocuments.defaultfilePath;
                    Application.Current.MainWindow.Title = "Default.bellatix";
                }//end of if
                if (File.Exists(m_PileGroupAnalysisDocuments.defaultfilePath))
                {
                    InputDataReader objInputDataReader = new InputDataReader(m_PileGroupAnalysisDocuments.defaultfilePath);
                    try
                    {
                        m_PileGroupAnalysisDocuments.Null_Structure();
                        objInputDataReader.ReadInputData();
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error in reading file!\n" + ex.Message);
                    }
                }//end of if
            }//end of else

            // The panel is refreshed whether or not the read succeeded, so the plot always
            // reflects what is in the shared document.
            DrawingPanel.Refresh();
            return result;

        }

        /// <summary>
        /// Saves file into file path from which it is opened
        /// </summary>
        private void Save(object sender, RoutedEventArgs e)
        {
            // Decides by the window title. The text before the first dot decides:
            // "Default.bellatix" splits into "Default" and "bellatix", which sends a new or
            // default project through the file dialog like Save As. Any other title writes
            // straight to NameFile.
            string[] fileTitle = Application.Current.MainWindow.Title.Split('.');

            if (fileTitle[0] == "Default")
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = "Pile Group Analysis Files (*.bellatix)|*.bellatix";
                sfd.Title = "Save";

                // Suggests "Default" as the file name. The .bellatix filter supplies the
                // extension.
                sfd.FileName = fileTitle[0];
                if (sfd.ShowDialog() == true)
                {
                    string FileName = sfd.FileName;
                    InputDataWriter objInputDataWriter = new InputDataWriter(FileName);
                    objInputDataWriter.WriteInputData();

                    NameFile = FileName;
                    // For example, "C:\proj\pile.bellatix" gives the title "pile.bellatix", the
                    // ProjectName "pile" and the RtfFilePath "C:\proj".
                    string[] pathParts = FileName.Split('\\');
                    Application.Current.MainWindow.Title = pathParts[pathParts.GetLength(0) - 1];
                    PileGroupAnalysisDocuments.checkedit = false;

                    string lastPart = pathParts[pathParts.Length - 1];
                    string[] nameParts = lastPart.Split('.');

                    PileGroupAnalysisDocuments.Instance.ProjectName = nameParts[0];

                    PileGroupAnalysisDocuments.checkedit = false;
                    string folder = "";
                    folder += pathParts[0];
                    for (int part = 1; part < pathParts.Length - 1; part++)
                    {
                        folder = folder + '\\' + pathParts[part];
                    }
                    PileGroupAnalysisDocuments.RtfFilePath = folder;
                }
            }
            else
            {
                // Writes to the path last opened or saved, with no dialog. Exceptions from writing
                // are not caught in this method.
                InputDataWriter objInputDataWriter = new InputDataWriter(NameFile);
                objInputDataWriter.WriteInputData();
            }
        }

        /// <summary>
        /// Save currently opened file into new file
        /// </summary>
        private void SaveAs(object sender, RoutedEventArgs e)
        {
            // Always asks for a path, suggesting the current title up to its first dot. For
            // example, "pile.v2.bellatix" suggests "pile".
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Filter = "Pile Group Analysis Files (*.bellatix)|*.bellatix";
            sfd.Title = "Save As";
            string[] Title = Application.Current.MainWindow.Title.Split('.');
            sfd.FileName = Title[0];
            if (sfd.ShowDialog() == true)
            {
                string FileName = sfd.FileName;
                InputDataWriter objInputDataWriter = new InputDataWriter(FileName);
                objInputDataWriter.WriteInputData();

                NameFile = FileName;
                // For example, saving to "C:\a\b\pile.v2.bellatix" sets the title to
                // "pile.v2.bellatix", the ProjectName to "pile" and the folder to "C:\a\b".
                string[] pathParts = FileName.Split('\\');
                Application.Current.MainWindow.Title = pathParts[pathParts.GetLength(0) - 1];


                string lastPart = pathParts[pathParts.Length - 1];
                string[] nameParts = lastPart.Split('.');

                PileGroupAnalysisDocuments.Instance.ProjectName = nameParts[0];
                // The folder joins segments 0 through Length-2 with backslashes. A file at a drive
                // root, such as "C:\x.bellatix", gives "C:" with no trailing backslash.
                string folder = "";
                folder += pathParts[0];
                for (int part = 1; part < pathParts.Length - 1; part++)
                {
                    folder = folder + '\\' + pathParts[part];
                }
                PileGroupAnalysisDocuments.RtfFilePath = folder;
            }
        }

        /// <summary>
        /// Save values in file which is open while application is launched
        /// </summary>
        private void SaveInDefaultFile(object sender, RoutedEventArgs e)
        {
            try
            {
                // messageall is a modal yes/no dialog owned by the main window. Its button code is
                // read only after ShowDialog returns.
                messageall objmessageall = new messageall("Do you want to save the changes in the default file?");
                objmessageall.Owner = System.Windows.Application.Current.MainWindow;
                objmessageall.Title = "Set Defaults";
                objmessageall.ShowDialog();
                // Only a result of 1 writes the default file; an exception from the dialog or
                // from writing is shown to the user.
                int result = objmessageall.whichBtnClick();
                // A code other than 0, 1 or 3 falls through and also writes nothing.
                if (result == 1)
                {
                    InputDataWriter objInputDataWriter = new InputDataWriter(m_PileGroupAnalysisDocuments.defaultfilePath);
                    objInputDataWriter.WriteInputData();
                }
                else if (result == 3 || result == 0)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in writing file!\n" + ex.Message);
            }
        }

        /// <summary>
        /// Main application window closed
        /// </summary>
        private void Exit(object sender, RoutedEventArgs e)
        {
            // Closing the main window does not go through the unsaved-changes prompt used by New
            // and Open.
            Application.Current.MainWindow.Close();
        }
        #endregion File Options

        /// <summary>
        /// Reads Default.bellatix file
        /// </summary>
        private void ReadFromDefaultFile()
        {
            // Unlike Open, this read does not call Null_Structure first and changes neither
            // NameFile nor the window title. A missing file only shows a message.
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            if (File.Exists(m_PileGroupAnalysisDocuments.defaultfilePath))
            {
                InputDataReader objInputDataReader = new InputDataReader(m_PileGroupAnalysisDocuments.defaultfilePath);
                try
                {
                    objInputDataReader.ReadInputData();
                    m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Error in reading file!\n" + ex.Message);
                }
            }
            else
            {
                System.Windows.MessageBox.Show("Default File is not avilable");
            }
        }


        #region Input Data Options

        /// <summary>
        /// It contains object of Units form.
        /// It is used to allow user to change units of measurement.
        /// </summary>
        private void SetUnit(object sender, RoutedEventArgs e)
        {
            // The bitmap view is cleared before the units dialog opens, so the panel shows the
            // plot while the dialog is up.
            if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
            {
                PileGroupAnalysisDocuments.bmpFlag = false;
                PileGroupAnalysisDocuments.LoadbmpFlag = false;
                PileGroupAnalysisDocuments.geometrybmpFlag = false;
                m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();
            }
            Units objUnits = new Units();
            objUnits.Owner = System.Windows.Application.Current.MainWindow;
            objUnits.ShowDialog();
            objUnits = null;
        }


        /// <summary>
        /// Defines the piles, including the number, diameter, length, and the pile material properties.
        /// </summary>
        private void PileInfo(object sender, RoutedEventArgs e)
        {
            // Unlike SetUnit, this handler does not clear the bitmap flags, so whatever the panel
            // shows stays in place.
            PileInformation objPileInformation = new PileInformation();
            objPileInformation.Owner = System.Windows.Application.Current.MainWindow;
            objPileInformation.ShowDialog();
            objPileInformation = null;

        }

        private void pilelocations(object sender, RoutedEventArgs e)
        {
            if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
            {
                PileGroupAnalysisDocuments.bmpFlag = false;
                PileGroupAnalysisDocuments.LoadbmpFlag = false;
                PileGroupAnalysisDocuments.geometrybmpFlag = false;
                m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();
            }
            // Modal: the handler does not continue until the pile location dialog closes.
            PileLocation objPileLocation = new PileLocation();
            objPileLocation.Owner = System.Windows.Application.Current.MainWindow;
            objPileLocation.ShowDialog();
            objPileLocation = null;
          
        }

        private void pilegroupforces(object sender, RoutedEventArgs e)
        {
            PileGroupForces objPileGroupForces = new PileGroupForces();
            objPileGroupForces.Owner = System.Windows.Application.Current.MainWindow;
            objPileGroupForces.ShowDialog();
            objPileGroupForces = null;
        }

        /// <summary>
        /// Soil Data will call an input form where the load and resistance curves for the soil can be specified.       
        /// </summary>		
        private void soildata(object sender, RoutedEventArgs e)
        {
            // Graphicspanel is passed by reference, so the dialog can read it or assign a
            // different panel to this field.
            SoilData objSoilData = new SoilData(ref Graphicspanel);
            objSoilData.Owner = System.Windows.Application.Current.MainWindow;
            objSoilData.ShowDialog();
            objSoilData = null;

        }

        /// <summary>
        /// It will open job information form in which user can input job information and do modification if needed
        /// </summary>
        private void jobinformation(object sender, RoutedEventArgs e)
        {


            // Only bmpFlag and LoadbmpFlag are cleared here. If geometrybmpFlag is set, the
            // repaint still draws geometry.bmp.
            if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
            {
                PileGroupAnalysisDocuments.bmpFlag = false;
                PileGroupAnalysisDocuments.LoadbmpFlag = false;

                m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();

            }
            JobInformation objJobInfo = new JobInformation();
            objJobInfo.Owner = System.Windows.Application.Current.MainWindow;
            objJobInfo.ShowDialog();
            objJobInfo = null;
        }

        #endregion Input Data Options

        #region Analysis Options

        private void Non_liner_Click(object sender, RoutedEventArgs e)
        {
            // Every pile up to numpiles must have a nonzero length before the analysis starts. The
            // first pile with a length of exactly 0 stops with a modal message. When numpiles is 0
            // the loop is skipped.
            for (int i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; i++)
            {
                if (m_PileGroupAnalysisDocuments.pile.pile_length[i] == 0)
                {
                    Message m = new Message("Please fill the pile length in pile location option");
                    m.Owner = Application.Current.MainWindow;
                    m.ShowDialog();
                    m = null;
                    return;
                }
            }

            if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
            {
                PileGroupAnalysisDocuments.bmpFlag = false;
                PileGroupAnalysisDocuments.LoadbmpFlag = false;
                PileGroupAnalysisDocuments.geometrybmpFlag = false;
                m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();

            }
            // pile_depth and pile_iy are saved before the solve and written back after it, also on
            // the "No solution found" path, because the analysis may overwrite them.
            depth = m_PileGroupAnalysisDocuments.pile.pile_depth;
            iy = m_PileGroupAnalysisDocuments.pile.pile_iy;

            // Solve_type 1 marks the non-linear run in the shared document. The same value passed
            // to graphics_output selects the progress text.
            m_PileGroupAnalysisDocuments.Solve_type = 1;
            // graphics_output returns false when the output file could not be created or the
            // analysis threw.
            bool found = graphics_output(1);

            if (!found)
            {
                Message m_obj_Message_Form = new Message("No solution found");
                m_obj_Message_Form.Owner = System.Windows.Application.Current.MainWindow;
                // The message window is non-modal, so the temp file is deleted and the pile values
                // are restored while it is still showing.
                m_obj_Message_Form.Show();

                Utils.DeleteTempFile();
                m_PileGroupAnalysisDocuments.pile.pile_depth = depth;
                m_PileGroupAnalysisDocuments.pile.pile_iy = iy;
                return;
            }
            // Temp files are deleted after a successful run as well as after a failed one.
            Utils.DeleteTempFile();

            m_PileGroupAnalysisDocuments.pile.pile_depth = depth;
            m_PileGroupAnalysisDocuments.pile.pile_iy = iy;
        }

        private void Plot_graphics_Click(object sender, RoutedEventArgs e)
        {
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;

            // Only fetches the shared document again and marks it solved. Nothing is redrawn here.
            solved = true;

        }

        private void Dxf_File_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling the dialog returns before the graphics target is changed, so the screen
            // view is not affected.
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Filter = "Pile Group Analysis Files (*.dxf)|*.dxf";
            sfd.Title = "Save As DXF";

            string[] Title = Application.Current.MainWindow.Title.Split('.');

            sfd.FileName = Title[0];
            string FileName = "";
            // Exporting a drawing does not save the project, so checkedit is left as it is.
            if (sfd.ShowDialog() == true)
            {
                FileName = sfd.FileName;
            }
            else
                return;

            // The singleton is pointed at a DXF writer for the chosen file, and one pile_plot
            // writes the drawing into it. InstanceNull then drops that instance, so the next
            // Instance call can be bound to DrawingPanel again with InitGraphics and the screen
            // plot redrawn.
            _BELLATIXGraphics = BELLATIXGraphicsST.DXFInstance(FileName);

            if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
            Solve_obj.pile_plot();
            BELLATIXGraphicsST.InstanceNull();


            _BELLATIXGraphics = BELLATIXGraphicsST.Instance;

            _BELLATIXGraphics.m_BELLATIXGraphics.InitGraphics(DrawingPanel.Handle);
            _BELLATIXGraphics.m_BELLATIXGraphics.BeginDraw();
            if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
            Solve_obj.pile_plot();
            _BELLATIXGraphics.m_BELLATIXGraphics.EndDraw();

            if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
            {
                PileGroupAnalysisDocuments.bmpFlag = false;
                PileGroupAnalysisDocuments.LoadbmpFlag = false;
                PileGroupAnalysisDocuments.geometrybmpFlag = false;
                m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();

            }

        }

        /// <summary>
        /// Same checks and pile-value save and restore as Non_liner_Click, with Solve_type 0 for
        /// the linear run.
        /// </summary>
        private void Linear_solve_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; i++)
            {
                if (m_PileGroupAnalysisDocuments.pile.pile_length[i] == 0)
                {
                    Message m = new Message("Please fill the pile length in pile location option");
                    m.Owner = Application.Current.MainWindow;
                    m.ShowDialog();
                    m = null;
                    return;
                }
            }

            if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
            {
                PileGroupAnalysisDocuments.bmpFlag = false;
                PileGroupAnalysisDocuments.LoadbmpFlag = false;
                PileGroupAnalysisDocuments.geometrybmpFlag = false;
                m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();

            }
            //Analysis Is in Linear State
            depth = m_PileGroupAnalysisDocuments.pile.pile_depth;
            iy = m_PileGroupAnalysisDocuments.pile.pile_iy;

            m_PileGroupAnalysisDocuments.Solve_type = 0;
            bool found = graphics_output(0);

            if (!found)
            {
                Message m_obj_Message_Form = new Message("No solution found");
                m_obj_Message_Form.Owner = System.Windows.Application.Current.MainWindow;
                m_obj_Message_Form.Show();

                Utils.DeleteTempFile();
                m_PileGroupAnalysisDocuments.pile.pile_depth = depth;
                m_PileGroupAnalysisDocuments.pile.pile_iy = iy;
                return;
            }
            Utils.DeleteTempFile();

            m_PileGroupAnalysisDocuments.pile.pile_depth = depth;
            m_PileGroupAnalysisDocuments.pile.pile_iy = iy;
        }

        private bool graphics_output(int solveType)
        {
            // Shows a non-modal progress window, writes the analysis input, runs the output step
            // and prints the report. The window is closed on every path. Only the values 0 and 1
            // set the progress labels; any other value leaves the labels as designed.
            bool return_value = true;
            ProgressReport dlg = null;
            try
            {
                dlg = new ProgressReport();

                if (solveType == 1) // Non Linear Analysis is required
                {
                    dlg.label1.Content = "Non-linear analysis in progress...";
                    dlg.label2.Content = "(non-linear analyses can take an hour or more)";
                }//end of if

                if (solveType == 0) // Linear Analysis is required
                {
                    dlg.label1.Content = "Linear analysis in progress...";
                    dlg.label2.Content = "(linear analyses can take 5 minutes or more)";
                }//end of if
                dlg.Owner = Application.Current.MainWindow;
                // Show does not block. The analysis below runs synchronously in this click handler
                // on the UI thread, while the progress window stays up.
                dlg.Show();
                CreateInputFile objCreateInputFile = new CreateInputFile();
                // The input file is written before the output step runs, which is why the two
                // calls come in this order.
                objCreateInputFile.CreateFile();

                // solved is kept in the field as well as being returned, so that later code can
                // tell whether the last run produced a solution; when it is false the progress
                // dialog is closed before returning.
                solved = objCreateInputFile.CreateOutputFile();
                return_value = solved;

                if (!return_value)
                {
                    dlg.Close();
                    return return_value;
                }
                // Puts back the pile depth and iy that the caller saved, before the report is
                // printed. This depends on the caller having filled depth and iy before calling.
                m_PileGroupAnalysisDocuments.pile.pile_depth = depth;
                m_PileGroupAnalysisDocuments.pile.pile_iy = iy;
                if (solved)
                {
                    PrintReport objPrintReport = new PrintReport();
                    objPrintReport.print_output();
                }//end of if
                dlg.Close();
                dlg = null;
                // Refreshing the panel raises Graphicspanel_Paint, which redraws the plot or the
                // bitmap from the new state.
                Graphicspanel.Refresh();

            }
            catch (Exception ex)
            {
                // A failed analysis is no solution, and its progress window is closed.
                return_value = false;
                if (dlg != null) dlg.Close();
                Graphicspanel.Refresh();
            }
            return return_value;
        }

        /// <summary>
        /// When any bitmap flag is set, a bitmap from the startup folder is drawn, checked in the
        /// order bmpFlag, LoadbmpFlag, then geometry. If a bitmap file cannot be loaded, the pile
        /// plot is drawn instead. With no flag set, the Direct3D pile plot is drawn. Exceptions
        /// anywhere in the handler are caught, so painting does not throw out of the event.
        /// </summary>
        private void Graphicspanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {


                if (PileGroupAnalysisDocuments.bmpFlag || PileGroupAnalysisDocuments.LoadbmpFlag || PileGroupAnalysisDocuments.geometrybmpFlag)
                {

                    // The size comes from objforpanelpaint, which WindowsFormsHost_Loaded sets to
                    // DrawingPanel.
                    int panelHeight = Convert.ToInt32(m_PileGroupAnalysisDocuments.objforpanelpaint.Height);
                    int panelWidth = Convert.ToInt32(m_PileGroupAnalysisDocuments.objforpanelpaint.Width);
                    System.Drawing.Rectangle Rectang;
                    // A default Rectangle has X and Y at 0, so each branch sets only the offset it
                    // needs. The result is a centered square whose side is the smaller panel
                    // dimension. For example, a panel 800 wide and 600 high gives X = 400 - 300 =
                    // 100 and a 600 by 600 square at (100, 0).
                    Rectang = default(System.Drawing.Rectangle);
                    if (panelHeight > panelWidth)
                    {
                        Rectang.Y = panelHeight / 2 - panelWidth / 2;
                        Rectang.Height = panelWidth;
                        Rectang.Width = panelWidth;
                    }
                    else
                    {
                        Rectang.X = panelWidth / 2 - panelHeight / 2;
                        Rectang.Height = panelHeight;
                        Rectang.Width = panelHeight;
                    }


                    string startupPath = System.Windows.Forms.Application.StartupPath;

                    if (PileGroupAnalysisDocuments.bmpFlag)
                    {
                        try
                        {
                            // Image.FromFile keeps the file locked until the image is disposed,
                            // so each image is disposed once drawn.
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(startupPath + "\\soil.bmp")) e.Graphics.DrawImage(img, Rectang);

                        }
                        catch
                        {
                            _BELLATIXGraphics.m_BELLATIXGraphics.BeginDraw();
                            if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
                            Solve_obj.pile_plot();
                            _BELLATIXGraphics.m_BELLATIXGraphics.EndDraw();

                        }


                    }
                    else if (PileGroupAnalysisDocuments.LoadbmpFlag)
                    {
                        try
                        {
                            // Same draw-and-dispose pattern as soil.bmp, falling back to the plot
                            // if load.bmp cannot be loaded.
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(startupPath + "\\load.bmp")) e.Graphics.DrawImage(img, Rectang);

                        }
                        catch
                        {
                            _BELLATIXGraphics.m_BELLATIXGraphics.BeginDraw();
                            if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
                            Solve_obj.pile_plot();
                            _BELLATIXGraphics.m_BELLATIXGraphics.EndDraw();

                        }

                    }
                    else // Geometry
                    {
                        try
                        {
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(startupPath + "\\geometry.bmp")) e.Graphics.DrawImage(img, Rectang);

                        }
                        catch
                        {
                            _BELLATIXGraphics.m_BELLATIXGraphics.BeginDraw();
                            if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
                            Solve_obj.pile_plot();
                            _BELLATIXGraphics.m_BELLATIXGraphics.EndDraw();

                        }

                    }

                }
                else
                {
                    // With no bitmap flags, the plot is drawn through whatever target InitGraphics
                    // last bound, which is DrawingPanel after loading.
                    _BELLATIXGraphics.m_BELLATIXGraphics.BeginDraw();
                    if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
                    Solve_obj.pile_plot();
                    _BELLATIXGraphics.m_BELLATIXGraphics.EndDraw();
                }



            }
            catch (Exception ex)
            {
            }
        }
        #endregion Analysis Options

        #region Other Options
        private void WindowsFormsHost_Loaded(object sender, RoutedEventArgs e)
        {
            // The panel is sized from the main window minus fixed margins. For example, a window
            // of 1024 by 768 gives a panel of 844 by 688.
            DrawingPanel.Height = (int)(Application.Current.MainWindow.ActualHeight - 80);
            DrawingPanel.Width = (int)(Application.Current.MainWindow.ActualWidth - 180);


            // For example, a primary screen of 1920 by 1080 gives a printing panel of 1720 by 980.
            PrintingPanel.Height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 100;
            PrintingPanel.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 200;

            _BELLATIXGraphics = BELLATIXGraphicsST.Instance;
            //Release
            _BELLATIXGraphics.m_BELLATIXGraphics.ReleaseGraphics();
            _BELLATIXGraphics.m_BELLATIXGraphics.InitGraphics(DrawingPanel.Handle);

            // The host and the panel are stored on the shared document. The handlers in this
            // control refresh through objforpanelpaint, so the bitmap-flag blocks rely on this
            // having run.
            m_PileGroupAnalysisDocuments.objWindowsFormsHost = sender as System.Windows.Forms.Integration.WindowsFormsHost;

            PileGroupAnalysisDocuments.panelresize = DrawingPanel;
            m_PileGroupAnalysisDocuments.objforpanelpaint = DrawingPanel;

            PileGroupAnalysisDocuments.RtfFilePath = System.Windows.Forms.Application.StartupPath;
            // The resize flag is set only after the panel and graphics are in place.
            PileGroupAnalysisDocuments.canresize = true;
        }

        /// <summary>
        /// Draws the current plot into whichever target InitGraphics last bound, building Solve_obj
        /// first if needed.
        /// </summary>
        private void Render()
        {
            _BELLATIXGraphics.m_BELLATIXGraphics.BeginDraw();
            if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
            Solve_obj.pile_plot();
            _BELLATIXGraphics.m_BELLATIXGraphics.EndDraw();


        }

        private void wait()
        {
        }
        #endregion Other Options

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void dockPanel2_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }


        /// <summary>
        /// Renders the plot into PrintingPanel, captures its Direct3D surface as a bitmap into
        /// image, then rebinds and redraws on DrawingPanel before opening the print dialog. The
        /// release and init order matters: the graphics object is bound to one window handle at a
        /// time.
        /// </summary>
        private void PrintBtn_Click(object sender, RoutedEventArgs e)
        {

            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            // Writes the fetched document back through SetInstance before drawing.
            PileGroupAnalysisDocuments.SetInstance = m_PileGroupAnalysisDocuments;
            _BELLATIXGraphics = BELLATIXGraphicsST.Instance;
            _BELLATIXGraphics.m_BELLATIXGraphics.ReleaseGraphics();
            _BELLATIXGraphics.m_BELLATIXGraphics.InitGraphics(PrintingPanel.Handle);
            _BELLATIXGraphics.m_BELLATIXGraphics.BeginDraw();
            if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
            Solve_obj.pile_plot();
            _BELLATIXGraphics.m_BELLATIXGraphics.EndDraw();

            // The previous print's image, stream and surface are freed before new ones are made.
            if (image != null) image.Dispose();
            if (grStream != null) grStream.Dispose();
            if (surf != null) surf.Dispose();
            surf = null;
            grStream = null;
            image = null;
            // The cast requires the graphics object to be EvnoDor.DirectXGraphics, or it throws
            // InvalidCastException. SaveToStream encodes the surface as BMP, and Image.FromStream
            // decodes it. grStream is kept in its field because the image needs it.
            surf = ((EvnoDor.DirectXGraphics)_BELLATIXGraphics.m_BELLATIXGraphics).getSurface();
            grStream = SurfaceLoader.SaveToStream(ImageFileFormat.Bmp, surf);
            image = System.Drawing.Image.FromStream(grStream);



            _BELLATIXGraphics = BELLATIXGraphicsST.Instance;
            _BELLATIXGraphics.m_BELLATIXGraphics.ReleaseGraphics();
            _BELLATIXGraphics.m_BELLATIXGraphics.InitGraphics(DrawingPanel.Handle);
            _BELLATIXGraphics.m_BELLATIXGraphics.BeginDraw();
            if (Solve_obj == null) { Solve_obj = new Solve_Lsetup(); }
            Solve_obj.pile_plot();
            _BELLATIXGraphics.m_BELLATIXGraphics.EndDraw();

            // The print dialog opens only after the screen view has been restored.
            StartPrint();
        }
        public void StartPrint()
        {
            printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDoc_PrintPage);
            // The Forms PrintDialog is disposed by the using block. Printing starts only when the
            // user confirms with OK.
            using (System.Windows.Forms.PrintDialog dlg = new System.Windows.Forms.PrintDialog())
            {
                dlg.AllowSomePages = true;
                dlg.ShowHelp = true;

                dlg.Document = printDoc;
                System.Windows.Forms.DialogResult result = dlg.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    printDoc.Print();
                }
            }


        }
        private void printDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {


            // The page rectangle uses fixed offsets around the captured image, with integer
            // division. For example, an image of 1720 by 980 gives X = (850 - 1720) / 2 + 150 =
            // -285, Y = (1100 - 980) / 2 + 50 = 110, a width of 1545 and a height of 880. The
            // whole source image is scaled into that rectangle.
            System.Drawing.Rectangle PageSize = new System.Drawing.Rectangle((850 - image.Width) / 2 + 150, (1100 - image.Height) / 2 + 50, image.Width - 175, image.Height - 100);
            e.Graphics.DrawImage(image, PageSize, 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel);

        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The relative name is resolved against the process's current directory. The help file
            // is opened only if it exists there.
            string filename = "gpile.pdf";

            if (File.Exists(filename))
            {
                try
                {
                    // Use default operation (usually opens the file).
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = filename;
                    // UseShellExecute true makes the shell open the PDF with the application
                    // associated with .pdf. A missing association throws, which leads to the
                    // message below.
                    startInfo.UseShellExecute = true;

                    Process.Start(startInfo);
                }
                catch (Exception)
                {
                    ErrorMessage em = new ErrorMessage("Could not invoke Pile Group Analysis Help. Make sure Adobe\nReader is installed and associated with the .pdf extension.");
                    em.Owner = Application.Current.MainWindow;
                    em.Title = "Error";
                    em.ShowDialog();
                    em = null;


                }
            }
            else
            {
                ErrorMessage em = new ErrorMessage("The help file doesn't exist.");
                em.Owner = Application.Current.MainWindow;
                em.Title = "Error";
                em.ShowDialog();
                em = null;

            }

        }

    }
}
