/*
 * Runs a WPF dialog that lets the user pick display units for 18 quantities. Each quantity has its
 * own combo box and its own slot in the shared PileGroupAnalysisDocuments.Instance.Com.units
 * array, and each slot holds an index into the Unit table. On load, each slot's unit text is found
 * among its combo's items to preselect one, and the selections are turned back into Unit indices
 * and kept in unitindex as a snapshot. The US and metric buttons apply a preset through the shared
 * instance and re-read every combo from Com.units. OK writes all 18 selections into Com.units and
 * closes; Cancel and Escape copy the snapshot back and close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
namespace BELLATIX
{
    /// <summary>
    /// units.xaml 的交互逻辑
    /// </summary>
    public partial class Units : Window
    {
        PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        /// <summary>
        /// Snapshot of 18 Unit indices taken in Window_Loaded, with position k matching
        /// Com.units[k]; Cancel writes it back. It starts as all zeros, so any entry the load never
        /// reaches stays 0.
        /// </summary>
        public int[] unitindex;
        public Units()
        {
            // InitializeComponent creates the combo boxes here. They are filled from the shared
            // settings only when the Loaded event fires, so the window's content exists before any
            // selection is set.
            InitializeComponent();
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            unitindex = new int[18];
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any exception ends the load silently. Combos not yet reached keep their XAML
            // selection, and unitindex entries not yet reached keep 0, which Cancel would later
            // write into Com.units.
            try
            {
                // Each step turns slot k of Com.units into that Unit entry's text and selects the
                // combo item with the same trimmed text. For example, if Com.units[0] is 4,
                // Unit[4].arr is searched among cmbLengthUnit's items; if no item has that text,
                // item 0 is selected.
                cmbLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[0]].arr, cmbLengthUnit);  //长度
                comRotationUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[1]].arr, comRotationUnit); //角度  
                comForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[2]].arr, comForceUnit); //力

                comTemperatureUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[3]].arr, comTemperatureUnit); //温度

                // Several quantities use two slots and two combos, named for a force part and a
                // length part, as slots 4 and 5 do here. Each slot is set independently of its
                // partner.
                comModulusForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[4]].arr, comModulusForceUnit); //地基反力系数
                comModulusLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[5]].arr, comModulusLengthUnit); //地基反力系数
      
                comMassForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[6]].arr, comMassForceUnit); //质量密度            
                comMassLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[7]].arr, comMassLengthUnit); //质量密度
                
                comWeightDensityForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[8]].arr, comWeightDensityForceUnit); //重度
                comWeightDensityLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[9]].arr, comWeightDensityLengthUnit); //重度

                // Slots 10 to 12 are separate combos that share one comment group; each still maps
                // to exactly one slot.
                comPropertieseLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[10]].arr, comPropertieseLengthUnit);  //结构属性、截面属性、位移
                comDisLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[11]].arr, comDisLengthUnit);
                comDisRotationUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[12]].arr, comDisRotationUnit);

                comEndForcesForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[13]].arr, comEndForcesForceUnit); //杆端力
                comEndforcesLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[14]].arr, comEndforcesLengthUnit);




                comStressForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[15]].arr, comStressForceUnit); //应力
                comStressLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[16]].arr, comStressLengthUnit);

                // Slot 17 is the last of the 18 slots, matching the length of unitindex. Adding a
                // quantity means adding a slot here and in SelectUS, SelectMetric, OK and Cancel,
                // with the same pairing.
                comVelocityLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[17]].arr, comVelocityLengthUnit);  //速度



                // The snapshot is read back from the combos only after all 18 are set, rather than
                // copied from Com.units, so it records what the dialog shows. If a slot's text was
                // missing from its combo, the snapshot holds the Unit index of item 0's text
                // rather than the original slot value.
                unitindex[0] = get_unit_index((cmbLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[1] = get_unit_index((comRotationUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[2] = get_unit_index((comForceUnit.SelectedItem as ComboBoxItem).Content.ToString());

                unitindex[3] = get_unit_index((comTemperatureUnit.SelectedItem as ComboBoxItem).Content.ToString());

                unitindex[4] = get_unit_index((comModulusForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[5] = get_unit_index((comModulusLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                unitindex[6] = get_unit_index((comMassForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[7] = get_unit_index((comMassLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                unitindex[8] = get_unit_index((comWeightDensityForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[9] = get_unit_index((comWeightDensityLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                unitindex[10] = get_unit_index((comPropertieseLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[11] = get_unit_index((comDisLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[12] = get_unit_index((comDisRotationUnit.SelectedItem as ComboBoxItem).Content.ToString());

                unitindex[13] = get_unit_index((comEndForcesForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[14] = get_unit_index((comEndforcesLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                unitindex[15] = get_unit_index((comStressForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                unitindex[16] = get_unit_index((comStressLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                unitindex[17] = get_unit_index((comVelocityLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Scans Unit entries 0 through 21 for the first whose trimmed text equals the trimmed
        /// argument, and returns that position as a short. With no match the result is 0, the same
        /// value a match on entry 0 gives. When two entries share a text, the lower index wins.
        /// Unit must hold at least 22 entries for a search with no match to finish, and a null
        /// argument throws on Trim.
        /// </summary>
        public short get_unit_index(String str)
        {
            short num_index = 0;
            for (short i = 0; i <= 21; i++)
            {
                // Both sides are trimmed, so stored text with leading or trailing spaces still
                // matches the same text shown in a combo item without them.
                if (PileGroupAnalysisDocuments.Instance.Unit[i].arr.Trim() == str.Trim())
                {
                    num_index = i;
                    break;
                }
            }
            return num_index;
        }
        /// <summary>
        /// Returns the position of the first item in cmb_list whose trimmed Content text equals the
        /// trimmed str, or 0 when none does, so an unknown unit selects the first item. Each item
        /// is cast with as, so an item that is not a ComboBoxItem yields null and the Content
        /// access throws. Example: with items A, B, C and str "B ", the loop stops at i = 1.
        /// </summary>
        public int get_cmb_index(String str, ComboBox cmb_list)
        {
            int index = 0;
            for (int i = 0; i <= cmb_list.Items.Count - 1; i++)
            {
                if (str.Trim() == (cmb_list.Items[i] as ComboBoxItem).Content.ToString().Trim())
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Applies the US preset in order: record 0 in defaultUnits, let default_US_Units update
        /// the shared instance, flag the document as edited, then re-read all 18 combos from
        /// Com.units so the dialog shows whatever the preset left there. unitindex is not
        /// refreshed, so a later Cancel or Escape still restores the units captured on load. It
        /// restores neither defaultUnits nor checkedit.
        /// </summary>
        public void SelectUS(object sender, RoutedEventArgs e)
        {
            PileGroupAnalysisDocuments.Instance.defaultUnits = 0;
            PileGroupAnalysisDocuments.Instance.default_US_Units();
            // checkedit is accessed on the type, not on Instance, and is set here before the user
            // confirms anything with OK.
            PileGroupAnalysisDocuments.checkedit = true;
            // Unlike Window_Loaded, there is no try block here. An exception in any lookup leaves
            // the click handler, and the combos after it keep their previous selection.
            cmbLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[0]].arr, cmbLengthUnit);  //长度
            comRotationUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[1]].arr, comRotationUnit); //角度  
            comForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[2]].arr, comForceUnit); //力

            comTemperatureUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[3]].arr, comTemperatureUnit); //温度

            comModulusForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[4]].arr, comModulusForceUnit); //地基反力系数
            comModulusLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[5]].arr, comModulusLengthUnit); //地基反力系数

            comMassForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[6]].arr, comMassForceUnit); //质量密度            
            comMassLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[7]].arr, comMassLengthUnit); //质量密度

            comWeightDensityForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[8]].arr, comWeightDensityForceUnit); //重度
            comWeightDensityLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[9]].arr, comWeightDensityLengthUnit); //重度

            comPropertieseLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[10]].arr, comPropertieseLengthUnit);  //结构属性、截面属性、位移
            comDisLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[11]].arr, comDisLengthUnit);
            comDisRotationUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[12]].arr, comDisRotationUnit);

            comEndForcesForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[13]].arr, comEndForcesForceUnit); //杆端力
            comEndforcesLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[14]].arr, comEndforcesLengthUnit);

            comStressForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[15]].arr, comStressForceUnit); //应力
            comStressLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[16]].arr, comStressLengthUnit);

            comVelocityLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[17]].arr, comVelocityLengthUnit);  //速度
        }
        /// <summary>
        /// Same sequence as SelectUS, but with 1 in defaultUnits and default_Metric_Units doing the
        /// update. The slot-to-combo pairing below must stay identical to the one in Window_Loaded,
        /// OK and Cancel.
        /// </summary>
        public void SelectMetric(object sender, RoutedEventArgs e)
        {
            PileGroupAnalysisDocuments.Instance.defaultUnits = 1;
            PileGroupAnalysisDocuments.Instance.default_Metric_Units();
            PileGroupAnalysisDocuments.checkedit = true;

            cmbLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[0]].arr, cmbLengthUnit);  //长度
            comRotationUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[1]].arr, comRotationUnit); //角度  
            comForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[2]].arr, comForceUnit); //力

            comTemperatureUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[3]].arr, comTemperatureUnit); //温度

            comModulusForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[4]].arr, comModulusForceUnit); //地基反力系数
            comModulusLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[5]].arr, comModulusLengthUnit); //地基反力系数

            comMassForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[6]].arr, comMassForceUnit); //质量密度            
            comMassLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[7]].arr, comMassLengthUnit); //质量密度

            comWeightDensityForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[8]].arr, comWeightDensityForceUnit); //重度
            comWeightDensityLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[9]].arr, comWeightDensityLengthUnit); //重度

            comPropertieseLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[10]].arr, comPropertieseLengthUnit);  //结构属性、截面属性、位移
            comDisLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[11]].arr, comDisLengthUnit);
            comDisRotationUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[12]].arr, comDisRotationUnit);

            comEndForcesForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[13]].arr, comEndForcesForceUnit); //杆端力
            comEndforcesLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[14]].arr, comEndforcesLengthUnit);

            comStressForceUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[15]].arr, comStressForceUnit); //应力
            comStressLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[16]].arr, comStressLengthUnit);

            comVelocityLengthUnit.SelectedIndex = get_cmb_index(PileGroupAnalysisDocuments.Instance.Unit[PileGroupAnalysisDocuments.Instance.Com.units[17]].arr, comVelocityLengthUnit);  //速度
        }
        /// <summary>
        /// Writes each combo's selection back into its slot of Com.units, turning the item text
        /// into a Unit index through get_unit_index. Slot k must stay paired with the same combo as
        /// in Window_Loaded and Cancel, or units are saved under the wrong quantity.
        /// </summary>
        public void OK(object sender, RoutedEventArgs e)
        {
            // If a combo has no selected item, the as cast gives null and the resulting exception
            // is swallowed. Slots before it are already overwritten, later slots keep their old
            // value, and the window stays open.
            try
            {
                // For example, if the selected length item's text matches only Unit entry 6,
                // units[0] becomes 6. A text matching no entry stores 0.
                PileGroupAnalysisDocuments.Instance.Com.units[0] = get_unit_index((cmbLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[1] = get_unit_index((comRotationUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[2] = get_unit_index((comForceUnit.SelectedItem as ComboBoxItem).Content.ToString());

                PileGroupAnalysisDocuments.Instance.Com.units[3] = get_unit_index((comTemperatureUnit.SelectedItem as ComboBoxItem).Content.ToString());

                PileGroupAnalysisDocuments.Instance.Com.units[4] = get_unit_index((comModulusForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[5] = get_unit_index((comModulusLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                PileGroupAnalysisDocuments.Instance.Com.units[6] = get_unit_index((comMassForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[7] = get_unit_index((comMassLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                PileGroupAnalysisDocuments.Instance.Com.units[8] = get_unit_index((comWeightDensityForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[9] = get_unit_index((comWeightDensityLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                PileGroupAnalysisDocuments.Instance.Com.units[10] = get_unit_index((comPropertieseLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[11] = get_unit_index((comDisLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[12] = get_unit_index((comDisRotationUnit.SelectedItem as ComboBoxItem).Content.ToString());

                PileGroupAnalysisDocuments.Instance.Com.units[13] = get_unit_index((comEndForcesForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[14] = get_unit_index((comEndforcesLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                PileGroupAnalysisDocuments.Instance.Com.units[15] = get_unit_index((comStressForceUnit.SelectedItem as ComboBoxItem).Content.ToString());
                PileGroupAnalysisDocuments.Instance.Com.units[16] = get_unit_index((comStressLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                PileGroupAnalysisDocuments.Instance.Com.units[17] = get_unit_index((comVelocityLengthUnit.SelectedItem as ComboBoxItem).Content.ToString());

                // checkedit is set only after Close returns, so any handler that runs while the
                // window closes does not yet see it set by this button.
                Close();
                PileGroupAnalysisDocuments.checkedit = true;
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Restores all 18 slots from the load-time snapshot and closes, without reading the
        /// combos, so changes made with the combos or by a preset are discarded from Com.units.
        /// There is no try block: an exception here reaches the caller when Cancel is clicked, but
        /// it is swallowed when Cancel is reached through Window_KeyUp.
        /// </summary>
        public void Cancel(object sender, RoutedEventArgs e)
        {
            // Convert.ToSByte throws OverflowException outside -128 to 127. Snapshot values come
            // from get_unit_index, so they lie between 0 and 21, or are 0 if the load stopped
            // early. For example, unitindex[0] of 6 sets Com.units[0] back to 6.
            PileGroupAnalysisDocuments.Instance.Com.units[0] = Convert.ToSByte(unitindex[0]);
            PileGroupAnalysisDocuments.Instance.Com.units[1] = Convert.ToSByte(unitindex[1]);
            PileGroupAnalysisDocuments.Instance.Com.units[2] = Convert.ToSByte(unitindex[2]);

            PileGroupAnalysisDocuments.Instance.Com.units[3] = Convert.ToSByte(unitindex[3]);

            PileGroupAnalysisDocuments.Instance.Com.units[4] = Convert.ToSByte(unitindex[4]);
            PileGroupAnalysisDocuments.Instance.Com.units[5] = Convert.ToSByte(unitindex[5]);

            PileGroupAnalysisDocuments.Instance.Com.units[6] = Convert.ToSByte(unitindex[6]);
            PileGroupAnalysisDocuments.Instance.Com.units[7] = Convert.ToSByte(unitindex[7]);

            PileGroupAnalysisDocuments.Instance.Com.units[8] = Convert.ToSByte(unitindex[8]);
            PileGroupAnalysisDocuments.Instance.Com.units[9] = Convert.ToSByte(unitindex[9]);

            PileGroupAnalysisDocuments.Instance.Com.units[10] = Convert.ToSByte(unitindex[10]);
            PileGroupAnalysisDocuments.Instance.Com.units[11] = Convert.ToSByte(unitindex[11]);
            PileGroupAnalysisDocuments.Instance.Com.units[12] = Convert.ToSByte(unitindex[12]);

            PileGroupAnalysisDocuments.Instance.Com.units[13] = Convert.ToSByte(unitindex[13]);
            PileGroupAnalysisDocuments.Instance.Com.units[14] = Convert.ToSByte(unitindex[14]);

            PileGroupAnalysisDocuments.Instance.Com.units[15] = Convert.ToSByte(unitindex[15]);
            PileGroupAnalysisDocuments.Instance.Com.units[16] = Convert.ToSByte(unitindex[16]);

            PileGroupAnalysisDocuments.Instance.Com.units[17] = Convert.ToSByte(unitindex[17]);

            // Close is reached only after every slot has been restored. If a conversion throws,
            // the window stays open with the earlier slots already restored.
            Close();
        }

        /// <summary>
        /// Escape works as Cancel: it restores the snapshot, undoing a preset just applied, and
        /// closes the window.
        /// </summary>
        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // The key is compared by its enum name, so only Key.Escape matches and every other
                // key released in the window is ignored. The handler runs on key release. The
                // KeyEventArgs is passed to Cancel as the RoutedEventArgs it derives from.
                string str_key = e.Key.ToString();
                switch(str_key)
                {
                    case "Escape":
                        Cancel(sender, e);
                        break;
                    default:
                        break;
                }

            }

            catch (Exception)
            { }
        }


    }
}
