/*
 * Runs a native license check before the WPF application starts, records the outcome in the static
 * flag PileGroupAnalysisDocuments.m_bExecutingInEvalTimePeriodAndNotAuthorized, then builds and
 * runs App.
 */
using System;
using BELLATIX;
using System.Windows;
using EvnoDor;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing.Drawing2D;

using System.Diagnostics;


public class SoftwareLocking
{
   /// <summary>
   /// Binds to the native export by its exact decorated symbol name, so the DLL must export that
   /// symbol.
   /// </summary>
   [DllImport("DCCLock.dll", EntryPoint = "?CheckAppLicense@@YAHH@Z")]   
   public static extern int CheckAppLicense(int code);

}

namespace BELLATIX
{
    class BELLATIXEnt
    {
        [STAThread]
        [DebuggerNonUserCode]
        public static void Main()
        {
            int result;

            result = SoftwareLocking.CheckAppLicense(49);
            // A result of 1 changes nothing here, so the flag keeps whatever value it already
            // holds.
            if (result == 1)                                               //Permanent License
            {
            }
            else if (result == 2)                                          //Evaluating temporarily
            {
                PileGroupAnalysisDocuments.m_bExecutingInEvalTimePeriodAndNotAuthorized = true;
            }
            else
            {
                // Every result other than 1 or 2 clears the flag.
                PileGroupAnalysisDocuments.m_bExecutingInEvalTimePeriodAndNotAuthorized = false;
            }


            // The license result never stops startup; the application runs in every case.
            App app = new App();
            app.InitializeComponent();
            app.Run();
            
            
        }

    }

}
