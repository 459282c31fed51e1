/*
 * Edits the per-pile geometry of the shared document in a Windows Forms DataGridView hosted in
 * this WPF window. Window_Loaded finds the grid and has GridAppearance build seven columns and
 * numpiles+1 rows. It then fills each pile's X, Y, Z and length divided by Conv0, its bearing
 * divided by Conv1, and its batter as stored. OK commits the pending edit and validates the cells
 * in fixed stages, stopping at the first failure with an ErrorMessage dialog and the bad cell
 * selected. Only when every check passes does it write the values back multiplied by the same
 * factors, set forcesFlag and checkedit, and close; Cancel and Escape close without writing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Forms;
using Drawing = System.Drawing;
using System.Drawing;
using System.Windows.Forms.Design;
using Application = System.Windows.Application;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for PileLocation.xaml
    /// </summary>
    /// 
    public partial class PileLocation : Window
    {
        /// <summary>
        /// Set by name lookup in Window_Loaded and null until then, so GridAppearance and OK depend
        /// on Window_Loaded having run first.
        /// </summary>
        DataGridView grid;
        PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        public PileLocation()
        {
            InitializeComponent();
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
        }

        #region OK & CANCEL BUTTON EVENTS
        public void OK(object sender, RoutedEventArgs e)
        {
            try
            {
                // Pushes a cell that is still in edit mode into its Value, so a number typed but
                // not yet confirmed is both validated and saved.
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);

        //**************************************************************************************************
                            // VALIDING THE COLUMNS FOR NON NUMERIC VALUES/STRING VALUES
                            for (int j = 0; j < grid.ColumnCount; j++)
                            {
                                // Clears the selection on every cell, so that only the cell
                                // flagged by a failing check below ends up selected.
                                for (int x = 0; x < grid.RowCount; x++)
                                {
                                    grid[j, x].Selected = false;
                                }
                            }
                            // Column by column, the first non-null cell whose text does not parse
                            // as a double is emptied, selected and reported, and OK stops with
                            // focus back on the grid. Null cells pass this stage. Example: "1.5"
                            // passes, while "abc" or an empty string fails and becomes null.
                            for (int j = 0; j < grid.ColumnCount; j++)
                            {
                                for (int x = 0; x < grid.RowCount; x++)
                                {
                                    double value = 0;

                                    if (grid[j, x].Value != null && !double.TryParse(grid[j, x].Value.ToString(), out value))
                                    {
                                        grid[j, x].Value = null;
                                        grid[j, x].Selected = true;
                                        ErrorMessage mesres = new ErrorMessage("Value must be numeric.");
                                        mesres.Owner = Application.Current.MainWindow;
                                        mesres.Title = "Error";
                                        mesres.ShowDialog();
                                        
                                        grid.Focus();
                                        return;
                                    }
                                }
                              }
        //**************************************************************************************************
                            for (int x = 0; x < grid.RowCount; x++)
                            {
     //**************************************************************************************************
           // FOR X
                                if ( grid[1,x].Value != null && Convert.ToDouble(grid[1,x].Value) < 0)
                                {
                                    // In the row loop around these checks, X, Y and Z (columns
                                    // 1–3) must be non-negative and at most 99999999, while length
                                    // (column 4) and batter (column 6) must be non-negative.
                                    // Bearing is left to its own range check below, which allows
                                    // negatives. Null cells skip every test here. Each failure
                                    // selects the cell, scrolls its row to the top and ends OK.
                                    ErrorMessage mesres = new ErrorMessage("Value must be positive number.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    grid[1, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }

                                // Upper bound for X: 99999999 passes and 100000000 fails, so
                                // together with the sign check X lands in 0..99999999.
                                if ( grid[1, x].Value != null && Convert.ToDouble(grid[1, x].Value) > 99999999)
                                {
                                    ErrorMessage mesres = new ErrorMessage("Value must be less than 9 digit number.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    grid[1, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }
     //**************************************************************************************************
                                if (grid[2, x].Value != null &&  Convert.ToDouble(grid[2, x].Value) < 0)
                                {
                                    ErrorMessage mesres = new ErrorMessage("Value must be positive number.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    grid[2, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }

                                if (grid[2, x].Value != null && Convert.ToDouble(grid[2, x].Value) > 99999999)
                                {
                                    ErrorMessage mesd = new ErrorMessage("Value must be less than 9 digit number.");
                                    mesd.Owner = Application.Current.MainWindow;
                                    mesd.Title = "Error";
                                    mesd.ShowDialog();
                                    grid[2, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }
     //**************************************************************************************************
                                if (grid[3,x].Value != null && Convert.ToDouble(grid[3, x].Value) < 0)
                                {
                                    ErrorMessage mesres = new ErrorMessage("Value must be positive number.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    grid[3, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }

                                // Z gets the same two bounds as X and Y; length only gets a sign
                                // test here, because its real range is checked in the length loop
                                // below.
                                if (grid[3, x].Value != null && (Convert.ToDouble(grid[3, x].Value) > 99999999))
                                {
                                    ErrorMessage mesd = new ErrorMessage("Value must be less than 9 digit number.");
                                    mesd.Owner = Application.Current.MainWindow;
                                    mesd.Title = "Error";
                                    mesd.ShowDialog();
                                    grid[3, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }
     //**************************************************************************************************
                                if (grid[4, x].Value != null && Convert.ToDouble(grid[4, x].Value) < 0)
                                {
                                    ErrorMessage mesres = new ErrorMessage("Value must be positive number.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    grid[4, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }

                                
                                // Batter only gets a lower bound here; its upper limit of 1 is
                                // checked in the batter loop below.
                                if (grid[6, x].Value != null && Convert.ToDouble(grid[6, x].Value) < 0)
                                {
                                    ErrorMessage mesres = new ErrorMessage("Value must be positive number.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    grid[6, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }
                            }

      //**************************************************************************************************
                              // VALIDING THE COLUMNS LENGTH,ALPHA & BATTER FOR NON BLANK VALUES
            // VALIDTING LENGTH LIMIT IN RANGE
                            for (int x = 0; x < m_PileGroupAnalysisDocuments.pile.numpiles; x++)
                            {
                                // This loop runs over the numpiles pile rows only, not the extra
                                // grid row. A filled length must lie between RFDV of 120/Conv0 and
                                // RFDV of 2400/Conv0, and the message shows both bounds through
                                // DisplayFormatDoubleValue. Example: with Conv0 = 12 the bounds
                                // before RFDV are 10 and 200, so 250 fails.
                                if (grid[4, x].Value != null && grid[4, x].Value.ToString().Length != 0)
                                {
                                    double lowerValue = 0, maximumValue = 0;
                                    lowerValue = 120 / m_PileGroupAnalysisDocuments.Conv0;
                                    maximumValue = 2400 / m_PileGroupAnalysisDocuments.Conv0;
                                    if (Convert.ToDouble(grid[4, x].Value) < Validations.RFDV(lowerValue) || Convert.ToDouble(grid[4, x].Value) > Validations.RFDV(maximumValue))
                                    {
                                        string range = "Value should be in the range < " + Validations.DisplayFormatDoubleValue(lowerValue) + " to " + Validations.DisplayFormatDoubleValue(maximumValue) + ">";
                                        ErrorMessage mesres = new ErrorMessage(range);
                                        mesres.Owner = Application.Current.MainWindow;
                                        mesres.Title = "Error";
                                        mesres.ShowDialog();
                                        mesres = null;
                                        
                                        grid[4, x].Selected = true;
                                        gridView.FirstDisplayedScrollingRowIndex = x;
                                        return;
                                    }
                                 }
                                else
                                {
                                    // A null length is refused and the cell selected, but unlike
                                    // the other failures the row is not scrolled into view.
                                    ErrorMessage mesres = new ErrorMessage("Blank data field not allowed.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    mesres = null;
                                    grid[4, x].Selected = true;
    
                                    return;
                                }
                            }
                            for (int x = 0; x < m_PileGroupAnalysisDocuments.pile.numpiles; x++)
                            {
                                if (grid[5, x].Value != null && grid[5, x].Value.ToString().Length != 0)
                                {
                                    double lowerValue = 0, maximumValue = 0;

                                    // Bearing limits are the same constant divided by Conv1 on
                                    // either side, so the value is checked in the units
                                    // Window_Loaded displayed it in, which also divides by Conv1.
                                    lowerValue = -3.141906812855152 / m_PileGroupAnalysisDocuments.Conv1;
                                    maximumValue = 3.141906812855152 / m_PileGroupAnalysisDocuments.Conv1;
                                    

                                    if (Convert.ToDouble(grid[5, x].Value) < Validations.RFDV(lowerValue) || Convert.ToDouble(grid[5, x].Value) > Validations.RFDV(maximumValue))
                                    {
                                        string range = "Value should be in the range < " + Validations.DisplayFormatDoubleValue(lowerValue) + " to " + Validations.DisplayFormatDoubleValue(maximumValue) + ">";
                                        ErrorMessage mesres = new ErrorMessage(range);
                                        mesres.Owner = Application.Current.MainWindow;
                                        mesres.Title = "Error";
                                        mesres.ShowDialog();
                                        mesres = null;

                                        
                                        grid[5, x].Selected = true;
                                        gridView.FirstDisplayedScrollingRowIndex = x;
                                        return;
                                    }
                                    // A bearing within range skips the null handling below and
                                    // moves on to the next pile.
                                    continue;
                                }
                                if (grid[5, x].Value == null)
                                {
                                    // An empty bearing cell is filled with "0" and accepted, so a
                                    // missing bearing is saved as zero.
                                    grid[5, x].Value = "0";
                               }
                                else
                                {
                                    ErrorMessage mesres = new ErrorMessage("Blank data field not allowed.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    mesres = null;

                                    grid[5, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }
                            }
                            for (int x = 0; x < m_PileGroupAnalysisDocuments.pile.numpiles; x++)
                            {
                                // Batter must lie between RFDV of 0 and RFDV of 1, with no unit
                                // factor, because batter is stored unscaled. A null cell is filled
                                // with "0" just as for bearing. Example: 0.25 passes and 1.5
                                // fails.
                                if (grid[6, x].Value != null && grid[6, x].Value.ToString().Length != 0)
                                {
                                    double lowerValue = 0, maximumValue = 0;

                                    lowerValue = 0;
                                    maximumValue = 1;
                                    
                                    
                                    
                                    if (Convert.ToDouble(grid[6, x].Value) < Validations.RFDV(lowerValue) || Convert.ToDouble(grid[6, x].Value) > Validations.RFDV(maximumValue))
                                    {
                                        string range = "Value should be in the range < " + Validations.DisplayFormatDoubleValue(lowerValue) + " to " + Validations.DisplayFormatDoubleValue(maximumValue) + ">";
                                        ErrorMessage mesres = new ErrorMessage(range);
                                        mesres.Owner = Application.Current.MainWindow;
                                        mesres.Title = "Error";
                                        mesres.ShowDialog();
                                        mesres = null;
                                        
                                        grid[6, x].Selected = true;
                                        gridView.FirstDisplayedScrollingRowIndex = x;
                                        return;
                                    }
                                    continue;
                                }
                                if (grid[6, x].Value == null)
                                {
                                    grid[6, x].Value = "0";
                                }
                                else
                                {
                                    ErrorMessage mesres = new ErrorMessage("Blank data field not allowed.");
                                    mesres.Owner = Application.Current.MainWindow;
                                    mesres.Title = "Error";
                                    mesres.ShowDialog();
                                    mesres = null;
                                    
                                    
                                    grid[6, x].Selected = true;
                                    gridView.FirstDisplayedScrollingRowIndex = x;
                                    return;
                                }
                            }

  //**************************************************************************************************
                            for (int a = 0; a < grid.RowCount; a++)
                            {
                                //X
                                m_PileGroupAnalysisDocuments.pile.pile_xyz[0, a] = ((Convert.ToDouble(grid[1, a].Value) * m_PileGroupAnalysisDocuments.Conv0));
                                // Y
                                m_PileGroupAnalysisDocuments.pile.pile_xyz[1, a] = ((Convert.ToDouble(grid[2, a].Value) * m_PileGroupAnalysisDocuments.Conv0));
                                m_PileGroupAnalysisDocuments.pile.pile_xyz[2, a] = (Convert.ToDouble(grid[3, a].Value) * m_PileGroupAnalysisDocuments.Conv0);
                                m_PileGroupAnalysisDocuments.pile.pile_length[a] = (Convert.ToDouble(grid[4, a].Value)) * m_PileGroupAnalysisDocuments.Conv0;
                                m_PileGroupAnalysisDocuments.pile.pile_alpha[a]=(Convert.ToDouble(grid[5, a].Value)*((m_PileGroupAnalysisDocuments.Conv1)));
                                m_PileGroupAnalysisDocuments.pile.pile_batter[a]=Convert.ToDouble(grid[6,a].Value);

                            }
                 
        //**************************************************************************************************

                PileGroupAnalysisDocuments.forcesFlag = true;
                // forcesFlag, set just above, and checkedit are raised only after the store loop
                // completes, so a failed check leaves both untouched by this call.
                PileGroupAnalysisDocuments.checkedit = true;
            }
            catch (Exception ex)
            {
                // Any exception ends OK with no message, the window still open and no flags
                // raised. Values already written by the store loop stay in the pile.
                return;
            }
            this.Close();

        }
        public void Cancel(object sender, RoutedEventArgs e)
        {
            this.Close();

        }
        #endregion

        #region OK & CANCEL BUTTON LOGIC
        /// <summary>
        /// Order matters here. The grid has to be found and GridAppearance has to create the
        /// columns and rows before any cell is written, because grid[j, i] needs them to exist. An
        /// exception anywhere is swallowed, leaving the grid as far as it got.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // TO CONVERT HOST CONTROL INTO C# CONTROL
                grid = FindName("gridView") as DataGridView;

                    // CALL THE GRID APPEARANCE METHOD
                    GridAppearance();
                
                    m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
                 int j = 1;      
                 int x=0;
                    // Grid columns 1, 2 and 3 take rows 0, 1 and 2 of pile_xyz, since j walks the
                    // columns while x walks the matching coordinate row and both advance together.
                    // Example: j = 2, x = 1 writes each pile's Y divided by Conv0.
                    while (j < 4)
                    {
                        
                        for (int i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; i++)
                        {
                            grid[j, i].Value = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.pile_xyz[x, i] / m_PileGroupAnalysisDocuments.Conv0);
                            
                        }
                            j++;
                            x++;
                        
                    }

                    for (int i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; i++)
                    {
                        // Length is divided by Conv0, bearing by Conv1, and batter is shown
                        // unscaled; OK applies the inverse factors when saving.
                        grid[4, i].Value = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.pile_length[i] / m_PileGroupAnalysisDocuments.Conv0);
                        grid[5, i].Value = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.pile_alpha[i] / m_PileGroupAnalysisDocuments.Conv1);
                        grid[6, i].Value = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.pile_batter[i]);

                    }
                    grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
                    grid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(grid.Font, System.Drawing.FontStyle.Bold);
                    grid.ColumnHeadersDefaultCellStyle.BackColor = Drawing.Color.FromArgb(230, 230, 230);    
                    grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

                    for (int i = 0; i < grid.RowCount; i++)

                    {
                      
                        // Shades column 0 on every grid row, including the extra one past the
                        // piles. The selection colours are set to the same grey and black, so the
                        // numbering column does not look different when selected.
                        grid[0, i].Style.BackColor = Drawing.Color.FromArgb(230, 230, 230);
                        grid[0, i].Style.SelectionBackColor = Drawing.Color.FromArgb(230, 230, 230);
                        grid[0, i].Style.SelectionForeColor = System.Drawing.Color.Black;

                    }
                
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Builds the columns in the fixed order No, X, Y, Z, Length, Bearing, Batter, with header
        /// units from ABBR0 and ABBR1. OK and Window_Loaded address cells by the indexes 0 to 6, so
        /// reordering columns here means changing both.
        /// </summary>
        public void GridAppearance()
        {
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;

            grid.RowHeadersVisible = false;
            grid.Columns.Add("one", "No");
             grid.Columns.Add("Two", "X ("+m_PileGroupAnalysisDocuments.ABBR0+" )");
            grid.Columns.Add("three", "Y ("+m_PileGroupAnalysisDocuments.ABBR0+" )");
            grid.Columns.Add("four", "Z ("+m_PileGroupAnalysisDocuments.ABBR0+" )");
            grid.Columns.Add("five", "Length ("+m_PileGroupAnalysisDocuments.ABBR0+" )");
            grid.Columns.Add("six", "Bearing ("+m_PileGroupAnalysisDocuments.ABBR1+" )");
            grid.Columns.Add("seven", "Batter");
            grid.AllowUserToResizeColumns = false;
            grid.AllowUserToResizeRows = false;

            grid.Columns[0].Width = 40;
            grid.Columns[1].Width = 58;
            grid.Columns[2].Width = 58;
            grid.Columns[3].Width = 58;
            grid.Columns[4].Width = 99;
            grid.Columns[5].Width = 115;
            grid.Columns[6].Width = 58;
            // Makes one row per pile plus one more. With AllowUserToAddRows off the grid has no
            // new-row placeholder, so the row count stays fixed. The numbering loop covers only
            // the pile rows, so the last row's No cell stays empty and editable.
            grid.RowCount = m_PileGroupAnalysisDocuments.pile.numpiles +1;
            grid.AllowUserToAddRows = false;
            //numerate the first column
            for (int i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; ++i)
            {
                grid[0, i].Value = i + 1;
                grid[0, i].ReadOnly = true;
            }

            grid[0, 0].Selected = false;

            grid.ColumnHeadersDefaultCellStyle.BackColor = Drawing.Color.FromArgb(230, 230, 230);
            // Sorting is turned off on all seven columns so row i always stays pile i, which the
            // save loop in OK relies on.
            for (int i = 0; i < 7; ++i)
            {
                grid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        /// <summary>
        /// This is the same digit filter as the job window's, but without the early Tab exit. Tab
        /// passes only if the converter's text for it starts with a digit.
        /// </summary>
        private void IntegerValue(object sender, System.Windows.Input.KeyEventArgs e)
        {
            string key = e.Key.ToString();
            for (int i = 0; i < 10; ++i)
            {
                if (key.Contains("NumPad" + i))
                {
                    return;
                }
            }
            KeyConverter keyConverter = new KeyConverter();
            char keyvalue = keyConverter.ConvertToString(e.Key)[0];
            if (keyvalue >= '0' && keyvalue <= '9')
            {
                return;
            }
            e.Handled = true;

        }
        private void FloatValue(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Tab is let through before the decimal checks, so unlike the job window's filter it
            // still works when three digits already follow the period. Example: in a box holding
            // "2.5", OemPeriod is refused as a second period and 7 passes.
            string key = e.Key.ToString(); if (key == "Tab")
            {
                return;
            }
            int periods = Validations.countdecimal(sender as System.Windows.Controls.TextBox);

            if (periods >= 1)
            {
                int decimals = Validations.checkDigitsAfterDecimal(sender as System.Windows.Controls.TextBox);
                // With a period present and checkDigitsAfterDecimal at 3, every further key except
                // Tab is refused, editing keys included.
                if (decimals == 3)
                {
                    e.Handled = true;
                    return;
                }
            }
            if (periods >= 1)
            {
                if (key == "Decimal" || key == "OemPeriod")
                {
                    e.Handled = true;
                    return;
                }
            }

            if (key == "Decimal")
            {
                return;
            }
            for (int i = 0; i < 10; ++i)
            {
                if (key.Contains("NumPad" + i))
                {
                    return;
                }
            }
            KeyConverter keyConverter = new KeyConverter();
            char keyvalue = keyConverter.ConvertToString(e.Key)[0];
            if (keyvalue >= '0' && keyvalue <= '9')
            {
                return;
            }
            // The main keyboard's period passes; a second one was refused above.
            if (key == "OemPeriod")
            {
                return;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Escape closes without going through OK, so nothing in the grid is validated or written
        /// back.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                //stores the key pressed
                string test = e.Key.ToString();
                if (test == "Escape")
                {
                    Close();

                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

       
       
        private void gridView_Click(object sender, EventArgs e)
        {

        }

        private void assignvaluetoforces()
        {
        }
    }
}
