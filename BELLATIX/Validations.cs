/*
 * Validates and formats numeric text typed into WPF text boxes, with some overloads for Windows
 * Forms text boxes, and every member is static, so callers need no instance. Key filters such as
 * InputFloatValueOnly read the Key name of a key event and set e.Handled to suppress keys that
 * would not fit a number, using countdecimal to allow a single '.'. Most check methods read the
 * box text after entry, show a MessageBox or an ErrorMessage dialog on a problem, move focus back
 * to the box and report through an int code or a bool. Range checks round their limits with RFDV
 * and print them with DisplayFormatDoubleValue, which share the same magnitude bands, so the
 * limits compared and the limits shown agree.
 */
using System;
using System.Collections.Generic;


namespace BELLATIX
{
    /// <summary>
    /// Holds only static methods and no fields, so calls from different windows share no state.
    /// </summary>
    public class Validations
    {
        public static int checkOnOK(System.Windows.Controls.TextBox obj, string field, double lower, double upper)
        {
            int value = 0;
            string temp;
            try
            {
                // The non-short-circuit & evaluates both comparisons and the text is parsed once
                // for each; an in-range value takes the empty branch and reaches the final return
                // of 0.
                if ((Convert.ToDouble(obj.Text) >= lower) & (Convert.ToDouble(obj.Text) <= upper))
                {
                }
                else
                {
                    temp = field + " is out of range <" + lower + " to " + upper + ">!";
                    System.Windows.MessageBox.Show(temp, "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    obj.Focus();
                    value = 1;
                    return value;
                }
            }
            catch
            {
            }
            return value;
        }


        /// <summary>
        /// Applies the same inclusive range test as checkOnOK to a value that is already parsed,
        /// returning 1 with a message when db lies outside [lower, upper] and 0 otherwise; there is
        /// no box to focus. A NaN db fails both comparisons and is reported as out of range.
        /// </summary>
        public static int checkOnOKDouble(double db, string field, double lower, double upper)
        {
            int value = 0;
            string temp;
            try
            {
                if ((db >= lower) & (db <= upper))
                {
                }
                else
                {
                    temp = field + " is out of range <" + lower + " to " + upper + ">!";
                    System.Windows.MessageBox.Show(temp, "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    value = 1;
                    return value;
                }
            }
            catch
            {
            }
            return value;
        }
        
  
        
            /// <summary>
            /// Returns true when the box text differs from str and false when they are equal.
            /// string.Compare is culture-sensitive and case-sensitive, so "abc" against "ABC" gives
            /// true. A null obj throws into the empty catch and gives false, and a null str sorts
            /// below any text, including empty text, so it gives true.
            /// </summary>
            public static bool focusCalled(System.Windows.Controls.TextBox obj, string str)
        {
            bool ty = false;
            try
            {
                int val = string.Compare(str, obj.Text);
                if (val != 0)
                {
                    ty = true;
                }
                else
                    ty = false;
                return ty;
            }
            catch
            {
                
            }
            return ty;
        }
        
    

        /// <summary>
        /// Blank or Zero check function for the input data
        /// </summary>
        /// <param name="obj">input TextBox</param>
        /// <returns>returns 1 on error and 0 on OK</returns>
        public static int checkOnOK_BlankOrZero(System.Windows.Controls.TextBox obj)
        {
            int value = 0;
            try
            {
                if (obj.Text.Length == 0 || Convert.ToDouble(obj.Text) ==0)
                {
                    System.Windows.MessageBox.Show("Blank or Zero data field not allowed", "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    value = 1;
                    obj.Focus();
                    return value;
                }
                else if (Convert.ToDouble(obj.Text) < 0)
                {
                    // Reached only by parseable, non-zero text below zero, such as "-2", which
                    // returns 1 with the negative message.
                    System.Windows.MessageBox.Show("Negative data field not allowed", "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    value = 1;
                    obj.Focus();
                    return value;
                }            
                                    
            }
            catch
            {
                // Text that does not parse is an error too.
                System.Windows.MessageBox.Show("Input field is not in correct format", "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                value = 1;
                obj.Focus();
            }
            return value;
        }

          /// <summary>
        /// Sets a blank input field to zero
        /// </summary>
        /// <param name="obj">input TextBox</param>
        public static void checkOnOK_assign(System.Windows.Controls.TextBox obj)
          {
              // Only text of length zero is replaced, so text made only of spaces stays as it is;
              // any exception, such as one from a null obj, is ignored.
              try
              {
                  if (obj.Text.Length == 0)
                  {
                      obj.Text = "0";
                  }                                     
              }
              catch
              {
              }          
              
          }

          /// <summary>
          /// Behaves the same as checkOnOK_assign: blank text becomes "0" and any other text is
          /// left unchanged.
          /// </summary>
          public static void checkOnOK_SetZero(System.Windows.Controls.TextBox obj)
          {
              try
              {
                  if (obj.Text.Length == 0)
                  {
                      obj.Text = "0";
                  }
              }
              catch
              {
              }          
          }


        /// <summary>
        /// Negative check function for the input data
        /// </summary>
        /// <param name="obj">input TextBox</param>
        /// <returns>returns 1 on error and 0 on OK</returns>
        public static int checkOnOK_Negativeignore(System.Windows.Controls.TextBox obj)
        {
            int value = 0;
            try
            {                
                 // Only a parseable value below zero is flagged. Zero, positive values, blank text
                 // and text that fails to parse all end with 0, the last two through the empty
                 // catch.
                 if  (Convert.ToDouble(obj.Text) < 0)
                {
                    System.Windows.MessageBox.Show("Negative data field not allowed", "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    value = 1;
                    obj.Focus();
                    return value;
                }                                               
            }
            catch
            {
            }
            return value;
        }
        
        
        
        /// <summary>
        /// Scans the text from left to right and stops at the first character that is neither an
        /// ASCII digit nor '.', shows it in a message and returns 1; otherwise returns 0. So "12.5"
        /// gives 0, "-3" and "1e5" give 1 on the '-' or the 'e', and blank text gives 0. Periods
        /// are not counted, so "1.2.3" passes here. Any exception returns 0.
        /// </summary>
        public static int checkInvalidCharacter(System.Windows.Controls.TextBox obj)
        {
            try{
            int value = 0;
            string strObject;
            strObject = obj.Text;
            for (int i = 0; i < strObject.Length; i++)
            {
                // && binds tighter than ||, so the test reads as (a digit from '0' to '9') or
                // ('.').
                if ((strObject[i] >= '0') && (strObject[i] <= '9') || (strObject[i] == '.') )
                {
                }
                else
                {
                    string op1 = " Invalid input-> ";
                    op1 += strObject[i];
                    System.Windows.MessageBox.Show(op1);
                    value = 1;
                    break;
                }
                if (value == 1) return value;

            }
            return value;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Returns the count of characters after the first '.', for example 2 for "3.14", the
        /// characters between the first and second '.' when there are several, and 0 when there is
        /// no '.'.
        /// </summary>
        public static int checkDigitsAfterDecimal(System.Windows.Controls.TextBox obj)
        {
            string str;
            str = obj.Text;
            // Splitting on '.' gives one token more than the number of periods, so "12.345" gives
            // ["12", "345"] and a result of 3, and ".5" gives ["", "5"] and 1. There is no try
            // block, so a null obj throws to the caller.
            string[] tok = str.Split('.');
            int value = 0;
            // Text with no '.' gives a single token and no digits after a period.
            value = tok.Length > 1 ? tok[1].Length : 0;
            return value;
        }

        /// <summary>
        /// Returns 1 when data lies within [min, max], bounds included, and 0 when it is above max
        /// or below min, with no message shown. Here 1 means OK, the reverse of checkOnOK. Example:
        /// with min 1 and max 5, a data of 5 gives 1 and 5.01 gives 0. A NaN data fails both
        /// comparisons and returns 1.
        /// </summary>
        public static int ValidatePiledata(double data,double min,double max, string err_msg)
        {
            {
                if (data > max)
                {
                   return 0;
                }
                else if (data < min)
                {
                    return 0;
                }
            }
            return 1;
        }


        /// <summary>
        /// returns the number of '.' in a string
        /// </summary>
        /// <param name="obj">textbox to check for '.'</param>
        /// <returns>The number of periods in the textbox's string</returns>
        public static int countdecimal(System.Windows.Controls.TextBox obj)
        {
            int value = 0;
            int i;
            try
            {
                    // The loop reads obj.Text on each pass. A null obj throws into the catch and
                    // the count stays 0.
                    for (i = 0; i < (obj.Text).Length; i++)
                    {
                        if (obj.Text[i] == '.')
                        {
                            value = value + 1;
                        }
                    }
                    return value;
            }
            catch
            {
            }
            return value;
        }

        /// <summary>
        /// returns the number of '.' in a string
        /// </summary>
        /// <param name="obj">textbox to check for '.'</param>
        /// <returns>The number of periods in the textbox's string</returns>
        public static int countdecimal(System.Windows.Forms.TextBox obj)
        {
            int value = 0;
            int i;
            try
            {
                // Counts periods the same way as the WPF overload, for a Windows Forms text box;
                // the Windows Forms key filters below call this overload.
                for (i = 0; i < (obj.Text).Length; i++)
                {
                    if (obj.Text[i] == '.')
                    {
                        value = value + 1;
                    }
                }
                return value;
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// To validate key if it is numercal key then they are allowed otherwise 
        /// Input key is suppressed for textbox input.
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="e"></param>
        public static void InputFloatValueOnly(System.Windows.Controls.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            // Any exception below is swallowed and leaves e.Handled as it was.
            try
            {
                // Keys are matched by their Key enum name, for example "D5" for the top-row 5,
                // "NumPad5", "Decimal" for the keypad point and "OemPeriod" for the point on the
                // main keyboard.
                string strKey = e.Key.ToString();
                // MaxLength is set again on every key event, which caps the box at 15 characters.
                textBox.MaxLength = 15;
                // Tab passes, so focus can still move out of the box.
                if (strKey == "Tab")
                {
                    return;
                }
                // The count comes from the text before this key is applied, so once "3.1" holds a
                // '.', another keypad or main-keyboard point is suppressed.
                int decCounter = countdecimal(textBox);
                if (decCounter >= 1)
                {
                    if (strKey == "Decimal" || strKey == "OemPeriod")
                    {
                        e.Handled = true;
                        return;
                    }
                }
                // With no point in the text yet, a keypad point passes.
                if (strKey == "Decimal")
                {
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("NumPad" + i))
                    {
                        return;
                    }
                }
                // This test has to come before the general Oem test below, which would otherwise
                // suppress the main-keyboard point.
                if (strKey.Contains("OemPeriod"))
                {
                    return;
                }
                // Every other Oem key, such as OemMinus, OemComma or OemPlus, is suppressed, so
                // '-' cannot be typed through this filter.
                if (strKey.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }
                // Top-row digits pass by matching "D0" to "D9" anywhere in the key name.
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("D" + i))
                    {
                        return;
                    }
                }
                // Any other key, letters and Space as well as Back, Delete and the arrow keys, is
                // marked handled.
                e.Handled = true;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies the same key rules as InputFloatValueOnly, except that the box is capped at four
        /// characters instead of 15.
        /// </summary>
        public static void InputFloatValueOnlyplastic(System.Windows.Controls.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                string strKey = e.Key.ToString();
                string chk = textBox.ToString();
                string[] tok = chk.Split(':');

                if (tok[1].Length == 4)
                {
                    if (strKey == "Decimal" || strKey == "OemPeriod")
                    {
                        textBox.ToString().Remove(3,1);
                    }
                }
                textBox.MaxLength = 4;
                if (strKey == "Tab")
                {
                    return;
                }
                int decCounter = countdecimal(textBox);
                if (decCounter >= 1)
                {
                    if (strKey == "Decimal" || strKey == "OemPeriod")
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (strKey == "Decimal")
                {
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("NumPad" + i))
                    {
                        return;
                    }
                }
                if (strKey.Contains("OemPeriod"))
                {
                    return;
                }
                if (strKey.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("D" + i))
                    {
                        return;
                    }
                }
                e.Handled = true;

            }
            catch (Exception)
            {
            }
        }
       /// <summary>
        /// To validate key if it is numercal key then they are allowed otherwise 
        /// Input key is suppressed for textbox input.
        /// </summary>
        /// <param name="textBox">textbox object</param>
        /// <param name="e">keyboard input key</param>
        public static void InputFloatValueOnly(System.Windows.Forms.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Uses the same key rules as the WPF overload; only the box type differs, and the
                // event still carries a WPF Key value.
                string strKey = e.Key.ToString();
                textBox.MaxLength = 15;
                if (strKey == "Tab")
                {
                    return;
                }
                int decCounter = countdecimal(textBox);
                if (decCounter >= 1)
                {
                    if (strKey == "Decimal" || strKey == "OemPeriod")
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (strKey == "Decimal")
                {
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("NumPad" + i))
                    {
                        return;
                    }
                }
                if (strKey.Contains("OemPeriod"))
                {
                    return;
                }
                if (strKey.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("D" + i))
                    {
                        return;
                    }
                }
                e.Handled = true;

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// To validate key if it is numercal key then they are allowed otherwise 
        /// Input key is suppressed for text box input. Also '-' signthen they are allowed otherwise 
        /// Input key is suppressed for text box input.
        /// </summary>
        /// <param name="textBox">textbox object</param>
        /// <param name="e">keyboard input key</param>
        public static void InputSignedFloatValueOnly(System.Windows.Forms.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                string strKey = e.Key.ToString();
                textBox.MaxLength = 15;
                if (strKey == "Tab")
                {
                    return;
                }
                // A minus key, either keypad Subtract or OemMinus, is accepted only while the text
                // has no '-' yet. The caret position is not checked, so a '-' can be accepted
                // after digits, and once "-12" holds one, a second is suppressed.
                if (strKey == "Subtract" || strKey == "OemMinus")
                {
                    if (textBox.Text.IndexOf('-', 0) == -1)
                    {
                        return;
                    }
                    else
                    {
                        e.Handled = true;
                        return;
                    }
                }
                // From here on the rules match InputFloatValueOnly. The minus test has to come
                // before them because the Oem test would otherwise suppress OemMinus.
                int decCounter = countdecimal(textBox);
                if (decCounter >= 1)
                {
                    if (strKey == "Decimal" || strKey == "OemPeriod")
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (strKey == "Decimal")
                {
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("NumPad" + i))
                    {
                        return;
                    }
                }
                if (strKey.Contains("OemPeriod"))
                {
                    return;
                }
                if (strKey.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("D" + i))
                    {
                        return;
                    }
                }
                e.Handled = true;

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// To validate key if it is numercal key then they are allowed otherwise 
        /// Input key is suppressed for text box input. Also '-' signthen they are allowed otherwise 
        /// Input key is suppressed for text box input.
        /// </summary>
        /// <param name="textBox">textbox object</param>
        /// <param name="e">keyboard input key</param>
        public static void InputSignedFloatValueOnly(System.Windows.Controls.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                string strKey = e.Key.ToString();
                textBox.MaxLength = 15;
                if (strKey == "Tab")
                {
                    return;
                }
                // Uses the same single-'-' rule as the Windows Forms overload: IndexOf returns -1
                // only when the text has no '-'.
                if (strKey == "Subtract" || strKey == "OemMinus")
                {
                    if (textBox.Text.IndexOf('-', 0) == -1)
                    {
                        return;
                    }
                    else
                    {
                        e.Handled = true;
                        return;
                    }
                }
                int decCounter = countdecimal(textBox);
                if (decCounter >= 1)
                {
                    if (strKey == "Decimal" || strKey == "OemPeriod")
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (strKey == "Decimal")
                {
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("NumPad" + i))
                    {
                        return;
                    }
                }
                if (strKey.Contains("OemPeriod"))
                {
                    return;
                }
                if (strKey.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("D" + i))
                    {
                        return;
                    }
                }
                e.Handled = true;

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// To validate key for integer value. If it is numercal key then they are allowed otherwise 
        /// Input key is suppressed for text box input.
        /// </summary>
        /// <param name="textBox">textbox object</param>
        /// <param name="e">keyboard input key</param>
        public static void InputIntegerValueOnly(System.Windows.Controls.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                string strKey = e.Key.ToString();
                // Unlike the float filters, this one sets no MaxLength.
                if (strKey == "Tab")
                {
                    return;
                }
                // Keypad digits pass by name before the converter is consulted.
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("NumPad" + i))
                    {
                        return;
                    }
                }
                // KeyConverter turns the key into its display text and only the first character is
                // tested, so a key whose text starts with a digit passes, while letters, points
                // and '-' are marked handled. If the converted text were empty, indexing [0] would
                // throw and the catch would leave the key unhandled.
                System.Windows.Input.KeyConverter c = new System.Windows.Input.KeyConverter();
                char ch = c.ConvertToString(e.Key)[0];
                if (!char.IsDigit(ch))
                {
                    e.Handled = true;
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// To validate key for integer value. If it is numercal key then they are allowed otherwise 
        /// Input key is suppressed for text box input.
        /// </summary>
        /// <param name="textBox">textbox object</param>
        /// <param name="e">keyboard input key</param>
        public static void InputIntegerValueOnly(System.Windows.Forms.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Uses the same rules as the WPF integer overload, for a Windows Forms box.
                string strKey = e.Key.ToString();
                if (strKey == "Tab")
                {
                    return;
                }
                for (int i = 0; i < 10; i++)
                {
                    if (strKey.Contains("NumPad" + i))
                    {
                        return;
                    }
                }
                System.Windows.Input.KeyConverter c = new System.Windows.Input.KeyConverter();
                char ch = c.ConvertToString(e.Key)[0];
                if (!char.IsDigit(ch))
                {
                    e.Handled = true;
                }

            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// checks for Key in Inputs
        /// </summary>
        /// <param name="textBox">Textbox with data</param>
        /// <returns>-1 if OK on error returns the index of the offending character</returns>
        public static int InputKeyValidate(System.Windows.Controls.TextBox textBox)
        {

            string srno = textBox.Text;
            // The index returned points into the trimmed text, so "  12@3" gives 2, not 4.
            srno = srno.Trim();
            // Only these six characters are refused; letters, '-', ',' and spaces inside the text
            // are not detected here.
            string invalid_char = "!@#$%^";
            char[] invalid_array = new char[invalid_char.Length];
            for (int k = 0; k < invalid_char.Length; k++)
                invalid_array[k] = invalid_char[k];
            int invidx = srno.IndexOfAny(invalid_array, 0);
            if (invidx != -1)
            {
                // The dialog's Owner is System.Windows.Application.Current.MainWindow, so a WPF
                // Application with a main window has to be running when this runs.
                ErrorMessage err = new ErrorMessage("Inputs must be numeric.");
                err.Owner = System.Windows.Application.Current.MainWindow;
                err.Title = "Error";
                err.ShowDialog();
                textBox.Focus();
                return invidx;
            }
            return -1;
        }


        /// <summary>
        /// checks for Key in Inputs
        /// </summary>
        /// <param name="textBox">Textbox with data</param>
        /// <returns>-1 if OK on error returns the index of the offending character</returns>
        public static int InputKeyValidate(System.Windows.Forms.TextBox textBox)
        {

            string srno = textBox.Text;
            srno = srno.Trim();
            string invalid_char = "!@#$%^";
            char[] invalid_array = new char[invalid_char.Length];
            for (int k = 0; k < invalid_char.Length; k++)
                invalid_array[k] = invalid_char[k];
            // Applies the same test as the WPF overload. The dialog still takes the WPF
            // application's main window as its owner, so this Windows Forms overload also needs a
            // running WPF Application.
            int invidx = srno.IndexOfAny(invalid_array, 0);

            if (invidx != -1)
            {
                ErrorMessage err = new ErrorMessage("Inputs must be numeric.");
                err.Owner = System.Windows.Application.Current.MainWindow;
                err.Title = "Error";
                err.ShowDialog();
                textBox.Focus();
                return invidx;
            }
            return -1;
        }

        /// <summary>
        /// checks input key in cross-section adding input #
        /// </summary>
        /// <param name="textBox">TextBox containing cross-section radius input</param>
        /// <returns>-1 if OK, on error the index of the offending character or 0</returns>
        public static int InputKeyValidateWithPound(System.Windows.Controls.TextBox textBox)
        {

            string srno = textBox.Text;
            srno = srno.Trim();
            // '#' is left out of the forbidden set here because a leading '#' is allowed below.
            string invalid_char = "!@$%^";
            char[] invalid_array = new char[invalid_char.Length];
            for (int k = 0; k < invalid_char.Length; k++)
                invalid_array[k] = invalid_char[k];
            int invidx = srno.IndexOfAny(invalid_array, 0);
            if (invidx != -1)
            {
                ErrorMessage err = new ErrorMessage("Invalid value for Size.");
                err.Owner = System.Windows.Application.Current.MainWindow;
                err.Title = "Error";
                err.ShowDialog();
                textBox.Focus();
                return invidx;
            }
            uint tmp = 0;
            int idx1;
            idx1 = srno.IndexOf('#', 0);
            // When a '#' is present, the first and the last '#' must both be at index 0, which
            // allows exactly one '#' and only as the first character. So "#12" passes, while
            // "1#2", "##3" and "#1.5" are refused.
            if (idx1 != -1)
            {
                int idx2 = srno.IndexOf('#', 0);
                int idx3 = srno.LastIndexOf('#', (srno.Length - 1));
                // The text after the '#' must be a whole number, so "#" or "#abc" is refused
                // below.
                if ((idx2 == 0) && (idx3 == 0) && uint.TryParse(srno.Substring(1), out tmp))
                {
                    srno = srno.Replace("#", "");
                    uint.TryParse(srno, out tmp);
                }
                else
                {
                    ErrorMessage err = new ErrorMessage("Invalid value for Size.");
                    err.Owner = System.Windows.Application.Current.MainWindow;
                    err.Title = "Error";
                    err.ShowDialog();
                    textBox.Focus();
                    // Returns 0 on these errors (a misplaced '#' or no number after it), which
                    // callers cannot tell apart from a forbidden character found at index 0.
                    return 0;
                }
            }
            else
            {
                // Without a '#', the trimmed text must parse as an unsigned whole number above
                // zero. "0", "-3", "2.5", blank text and any value above 4294967295 all leave tmp
                // at 0 and are refused. A leading '#' only requires the rest to parse, so "#0"
                // passes where "0" does not.
                uint.TryParse(srno, out tmp);
                if (tmp == 0)
                {
                    ErrorMessage err = new ErrorMessage("Invalid value for Size.");
                    err.Owner = System.Windows.Application.Current.MainWindow;
                    err.Title = "Error";
                    err.ShowDialog();
                    textBox.Focus();
                    return 0;
                }
            }
            // -1 means the text passed every test.
            return -1;
        }


        /// <summary>
        /// Display Format - Double Value
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string DisplayFormatDoubleValueOLD(double val)
        {
            // Formats val with fewer decimals as its magnitude grows. Zero prints as "0".
            // Magnitudes below 0.001, or of 999999 and above, use scientific notation with four
            // decimals, and the bands below 1, 10, 999 and 999999 round to 5, 4, 3 and 2 decimals.
            // The band edges are exclusive, so 999 itself gets 2 decimals. Example: 3.14159265
            // gives "3.1416" and 0.0005 gives "5.0000E-004".
            string strVal = String.Empty;
            if (val >= 0)
            {
                if (val == 0)
                {
                    double temp = 0;
                    strVal = temp.ToString();
                }
                else if (val < 0.001)
                {
                    strVal = String.Format("{0:E4}", val);
                }
                else if (val < 1)
                {
                    strVal = Math.Round(val, 5).ToString();
                }
                else if (val < 10)
                {
                    strVal = Math.Round(val, 4).ToString();
                }
                else if (val < 999)
                {
                    strVal = Math.Round(val, 3).ToString();
                }
                else if (val < 999999)
                {
                    strVal = Math.Round(val, 2).ToString();
                }
                else
                {
                    strVal = String.Format("{0:E4}", val);
                }
            }
            else
            {
                // Negative values fall into the same bands by absolute value, and both Math.Round
                // and the E4 format keep the sign, so -3.14159265 gives "-3.1416".
                if (Math.Abs(val) == 0)
                {
                    double temp = 0;
                    strVal = temp.ToString();
                }
                if (Math.Abs(val) < 0.001)
                {
                    strVal = String.Format("{0:E4}", val);
                }
                else if (Math.Abs(val) < 1)
                {
                    strVal = Math.Round(val, 5).ToString();
                }
                else if (Math.Abs(val) < 10)
                {
                    strVal = Math.Round(val, 4).ToString();
                }
                else if (Math.Abs(val) < 999)
                {
                    strVal = Math.Round(val, 3).ToString();
                }
                else if (Math.Abs(val) < 999999)
                {
                    strVal = Math.Round(val, 2).ToString();
                }
                else
                {
                    strVal = String.Format("{0:E4}", val);
                }
            }
            return strVal;
        }


        /// <summary>
        /// Display Format - Double Value
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string DisplayFormatDoubleValue(double val)
        {
            // Uses the same bands as DisplayFormatDoubleValueOLD with fewer digits: two-decimal
            // scientific notation below 0.001 and from 999999 up, and 3, 2, 1 and 0 decimals below
            // 1, 10, 999 and 999999. Example: 0.123456 gives "0.123", 3.14159 gives "3.14",
            // 123.456 gives "123.5" and 12345.6 gives "12346". Rounding adds no padding, so 2.5
            // prints as "2.5". Math.Round takes midpoints to the even digit, so 1000.5 gives
            // "1000".
            string strVal = String.Empty;
            if (val >= 0)
            {
                if (val == 0)
                {
                    double temp = 0;
                    strVal = temp.ToString();
                }
                else if (val < 0.001)
                {
                    strVal = String.Format("{0:E2}", val);
                }
                else if (val < 1)
                {
                    strVal = Math.Round(val, 3).ToString();
                }
                else if (val < 10)
                {
                    strVal = Math.Round(val, 2).ToString();
                }
                else if (val < 999)
                {
                    strVal = Math.Round(val, 1).ToString();
                }
                else if (val < 999999)
                {
                    strVal = Math.Round(val, 0).ToString();
                }
                else
                {
                    strVal = String.Format("{0:E2}", val);
                }
            }
            else
            {
                // A negative value is built as "-" followed by the formatted magnitude. The
                // magnitude comes from val's own text with the leading '-' trimmed and parsed back
                // in the current culture, so -0.25 gives "-0.25" and -0.0005 gives "-5.00E-004".
                strVal = "-";
                string chk = val.ToString();
                chk = chk.TrimStart('-');
                double temp = 0;
                if (chk.Length > 0)
                {
                    double.TryParse(chk, out temp);
                }
                else if (temp == 0)
                {
                    double ttmp = 0;
                    strVal = ttmp.ToString();
                }
                if (temp < 0.001)
                {
                    strVal += String.Format("{0:E2}", temp);
                }
                else if (temp < 1)
                {
                    strVal += Math.Round(temp, 3).ToString();
                }
                else if (temp < 10)
                {
                    strVal += Math.Round(temp, 2).ToString();
                }
                else if (temp < 999)
                {
                    strVal += Math.Round(temp, 1).ToString();
                }
                else if (temp < 999999)
                {
                    strVal += Math.Round(temp, 0).ToString();
                }
                else
                {
                    strVal += String.Format("{0:E2}", temp);
                }
            }
            return strVal;
        }


        /// <summary>
        /// Round Fn Display Value
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static double RFDV(double val)
        {
            // Rounds val with the same bands as DisplayFormatDoubleValue but returns the number
            // instead of text. Below 0.001, and from 999999 up, the value is written in
            // two-decimal scientific notation and parsed back, which keeps three significant
            // digits: 0.000123456 becomes 0.000123 and 1234567 becomes 1230000. Zero takes the
            // first band and stays 0.
            double rounded = 0;
            if (val >= 0)
            {
                if (val < 0.001)
                {
                    rounded = Convert.ToDouble(String.Format("{0:E2}", val));
                }
                else if (val < 1)
                {
                    rounded = Math.Round(val, 3);
                }
                else if (val < 10)
                {
                    rounded = Math.Round(val, 2);
                }
                else if (val < 999)
                {
                    rounded = Math.Round(val, 1);
                }
                else if (val < 999999)
                {
                    rounded = Math.Round(val, 0);
                }
                else
                {
                    rounded = Convert.ToDouble(String.Format("{0:E2}", val));
                }
            }
            else
            {
                // A negative value has its magnitude rounded as text by the same bands, gets a '-'
                // in front and is parsed back, so -12.36 becomes -12.4.
                string strTemp = "-";
                string chk = val.ToString();
                chk = chk.TrimStart('-');
                double temp = 0;
                if (chk.Length > 0)
                {
                    double.TryParse(chk, out temp);
                }
                if (temp < 0.001)
                {
                    strTemp += String.Format("{0:E2}", temp);
                }
                else if (temp < 1)
                {
                    strTemp += Math.Round(temp, 3).ToString();
                }
                else if (temp < 10)
                {
                    strTemp += Math.Round(temp, 2).ToString();
                }
                else if (temp < 999)
                {
                    strTemp += Math.Round(temp, 1).ToString();
                }
                else if (temp < 999999)
                {
                    strTemp += Math.Round(temp, 0).ToString();
                }
                else
                {
                    strTemp += String.Format("{0:E2}", temp);
                }
                if (strTemp.Length > 0)
                {
                    rounded = Convert.ToDouble(strTemp);
                }
            }
            return rounded;
        }

        /// <summary>
        /// checks for valid input to textbox in required range (lowLimit <= input <= upLimit)
        /// with blank or zero values not allowed
        /// </summary>
        /// <param name="textBox">Textbox for which the message is generated</param>
        /// <param name="lowLimit">lowlimit of input</param>
        /// <param name="upLimit">uplimit of input</param>
        /// <returns></returns>
        public static bool TextBoxValidation(System.Windows.Controls.TextBox textBox, double lowLimit, double upLimit)
        {
            try
            {
                // Blank text is tested before any conversion, and any text that parses to zero,
                // such as "0.00", gets the same message. Negative text is not refused on its own
                // and fails only when it is below lowLimit.
                if (textBox.Text.Length == 0 || Convert.ToDouble(textBox.Text) == 0.00)
                {
                    ErrorMessage err = new ErrorMessage("Blank or Zero data field not allowed.");
                    err.Owner = System.Windows.Application.Current.MainWindow;
                    err.Title = "Error";
                    err.ShowDialog();
                    err = null;
                    textBox.Focus();
                    return false;
                }
                // Example: with upLimit 3.14159, RFDV gives 3.14 and the message shows "3.14", so
                // a value of 3.141 is refused.
                if (Convert.ToDouble(textBox.Text) < RFDV(lowLimit) || Convert.ToDouble(textBox.Text) > RFDV(upLimit))
                {
                    ErrorMessage err = new ErrorMessage("Value should be in the range < " + DisplayFormatDoubleValue(lowLimit) + " to " + DisplayFormatDoubleValue(upLimit) + ">");
                    err.Owner = System.Windows.Application.Current.MainWindow;
                    err.Title = "Error";
                    err.ShowDialog();
                    err = null;
                    textBox.Focus();
                    return false;
                }
            }
            catch
            {
                    ErrorMessage err = new ErrorMessage("Input field is not in correct format");
                    err.Owner = System.Windows.Application.Current.MainWindow;
                    err.Title = "Error";
                    err.ShowDialog();
                    err = null;
                    textBox.Focus();
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the text converts to a double, and false after the format message and
        /// focus when it does not. Blank text is first replaced with "0", so an empty box passes
        /// and is left holding "0". The three callers below call this only for non-blank text, so
        /// they never trigger that replacement.
        /// </summary>
        public static bool TextBoxValidationFormat(System.Windows.Controls.TextBox textBox)
        {
            try
            {
                if (textBox.Text.Length == 0)
                {
                    textBox.Text = "0";
                }
                // The result is discarded; the call matters only for the exception it throws on
                // text it cannot parse.
                Convert.ToDouble(textBox.Text);
            }
            catch
            {
                ErrorMessage err = new ErrorMessage("Input field is not in correct format");
                err.Owner = System.Windows.Application.Current.MainWindow;
                err.Title = "Error";
                err.ShowDialog();
                err = null;
                textBox.Focus();
                return false;
            }
            return true;
        }


        /// <summary>
        /// checks for valid input to textbox in required range (lowLimit <= input <= upLimit)
        /// </summary>
        /// <param name="textBox">Textbox for which the message is generated</param>
        /// <param name="lowLimit">lowlimit of input</param>
        /// <param name="upLimit">uplimit of input</param>
        /// <returns></returns>
        public static bool TextBoxValidationXYZ(System.Windows.Controls.TextBox textBox, double lowLimit, double upLimit)
        {
            // Text that does not parse gets the format message instead of throwing.
            if (textBox.Text.Length != 0 && !TextBoxValidationFormat(textBox)) return false;
            // Blank text skips the range test and returns true, and zero is accepted when it lies
            // within the range.
            if (textBox.Text.Length != 0)
            {
                if (Convert.ToDouble(textBox.Text) < RFDV(lowLimit) || Convert.ToDouble(textBox.Text) > RFDV(upLimit))
                {
                    // When the limits are at most 10 apart, the message prints them with default
                    // double formatting; when they are further apart, it prints them through
                    // DisplayFormatDoubleValue. Example: 0 to 5 shows "< 0 to 5>", while 0.001 to
                    // 1234.56 shows "< 0.001 to 1235>".
                    if (Math.Abs(lowLimit - upLimit) <= 10)
                    {
                        ErrorMessage err = new ErrorMessage("Value should be in the range < " + lowLimit + " to " + upLimit + ">");
                        err.Owner = System.Windows.Application.Current.MainWindow;
                        err.Title = "Error";
                        err.ShowDialog();
                        err = null;
                        textBox.Focus();
                        return false;
                    }
                    else
                    {
                        ErrorMessage err = new ErrorMessage("Value should be in the range < " + DisplayFormatDoubleValue(lowLimit) + " to " + DisplayFormatDoubleValue(upLimit) + ">");
                        err.Owner = System.Windows.Application.Current.MainWindow;
                        err.Title = "Error";
                        err.ShowDialog();
                        err = null;
                        textBox.Focus();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// checks for valid input to textbox with blank or zero values not allowed
        /// </summary>
        /// <param name="textBox">Textbox for which the message is generated</param>
        /// <returns></returns>
        public static bool TextBoxValidation(System.Windows.Controls.TextBox textBox)
        {
            // Text that does not parse gets the format message instead of throwing.
            if (textBox.Text.Length != 0 && !TextBoxValidationFormat(textBox)) return false;
            // After the format check, blank text and any value equal to zero are refused. With no
            // range given, negative and positive values both pass.
            if (textBox.Text.Length == 0 || Convert.ToDouble(textBox.Text) == 0.00)
            {
                ErrorMessage err = new ErrorMessage("Blank or Zero data field not allowed.");
                err.Owner = System.Windows.Application.Current.MainWindow;
                err.Title = "Error";
                err.ShowDialog();
                err = null;
                textBox.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// checks for valid input to textbox with blank or zero values not allowed
        /// checks for valid input to textbox in required range (lowLimit <= input <= upLimit)
        /// Sample functions for validation of input in textbox
        /// </summary>
        /// <param name="textBox">Textbox for which the message is generated</param>
        /// <param name="lowLimit">lowlimit of input</param>
        /// <param name="upLimit">uplimit of input</param>
        /// <returns></returns>
        public static bool TextBoxValidationWithBlankOrZeros(System.Windows.Controls.TextBox textBox, double lowLimit, double upLimit)
        {
            // Text that does not parse gets the format message instead of throwing.
            if (textBox.Text.Length != 0 && !TextBoxValidationFormat(textBox)) return false;
            // Blank and zero are refused first, as in the one-argument TextBoxValidation, and only
            // a non-zero value reaches the RFDV range test.
            if (textBox.Text.Length == 0 || Convert.ToDouble(textBox.Text) == 0.00)
            {
                ErrorMessage err = new ErrorMessage("Blank or Zero data field not allowed.");
                err.Owner = System.Windows.Application.Current.MainWindow;
                err.Title = "Error";
                err.ShowDialog();
                err = null;
                textBox.Focus();
                return false;
            }
            else if (Convert.ToDouble(textBox.Text) < RFDV(lowLimit) || Convert.ToDouble(textBox.Text) > RFDV(upLimit))
            {
                ErrorMessage err = new ErrorMessage("Value should be in the range < " + DisplayFormatDoubleValue(lowLimit) + " to " + DisplayFormatDoubleValue(upLimit) + ">");
                err.Owner = System.Windows.Application.Current.MainWindow;
                err.Title = "Error";
                err.ShowDialog();
                err = null;
                textBox.Focus();
                return false;
            }
            return true;
        }

        

        /// <summary>
        /// Returns -1 with a message when value lies outside [min, max] and 0 when it lies inside,
        /// bounds included; this is -1 rather than the 1 that checkOnOK uses. Example: with min -10
        /// and max 10, a value of 10 gives 0, and 10.5 gives -1 with "Number out of range&lt; -10
        /// to10&gt;". A NaN value passes with 0.
        /// </summary>
        public static int validate_CG_forces(double value, double min, double max)
        {
            int v;
            if ((value < min) || (value > max))
            {
                string m = "Number out of range< " + min + " to" + max + ">";
                System.Windows.MessageBox.Show(m, "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                v = -1;          
            }
            else
            { v = 0; }
            return v;
           
        }


    }



}
