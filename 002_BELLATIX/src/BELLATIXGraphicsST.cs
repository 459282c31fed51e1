using System;

namespace BELLATIX
{
    /// <summary>
    /// BELLATIXGraphicST class is used to create a instance of a graphics deivce (DX or DFX). 
    ///  There is a single DF instance and there is a single DF class instance.
    /// </summary>
    class BELLATIXGraphicsST: IDisposable
    {
        #region BELLATIXGraphics and DFX properties
        private bool bDisposed;
        /// <summary>
        /// Shared instance returned by Instance and replaced by DFXInstance.
        /// </summary>
        private static BELLATIXGraphicsST BELLATIXGraphics;
        public EvnoDor.AllBase m_BELLATIXGraphics;
        public String m_dfx;
        #endregion
        private BELLATIXGraphicsST()
        {
            m_BELLATIXGraphics = new EvnoDor.DirectXGraphics();
        }
        private BELLATIXGraphicsST(String dfx)
        {
            m_dfx = dfx;
            m_BELLATIXGraphics = new EvnoDor.DFX(dfx);
        }

        #region DFXInstance(String dfxfile)
        /// <summary>
        /// Create a new instance of DFX.
        /// </summary>
        /// <param name="dfxfile"></param>
        /// <returns></returns>
        public static BELLATIXGraphicsST DFXInstance(String dfxfile)
        {
            // Each call replaces the shared instance without disposing the old one, so Instance
            // then returns the DFX-backed object.
            BELLATIXGraphics = new BELLATIXGraphicsST(dfxfile);
            return BELLATIXGraphics;
        }
        #endregion


        #region public static BELLATIXGraphicsST Instance
        /// <summary>
        /// Create a new instance of BELLATIXGraphicsST class
        /// </summary>
        public static BELLATIXGraphicsST Instance
        {
            get
            {
                // Lazily creates a DirectX-backed instance only when none exists, and also after
                // InstanceNull or Dispose has cleared it.
                if (BELLATIXGraphics == null)
                {
                    BELLATIXGraphics = new BELLATIXGraphicsST();
                }
                return BELLATIXGraphics;
            }
        }
        #endregion

        #region InstanceNull()
        /// <summary>
        /// Reset the instance of BELLATIXGraphicsST class to null.
        /// </summary>
        public static void InstanceNull()
        {
            BELLATIXGraphics = null;
        }
        #endregion

        #region  Dispose()
        /// <summary>
        /// Dispose BELLATIXGraphics class instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region protected void Dispose(bool isdisposing)
        /// <summary>
        /// Dispose BELLATIXGraphics class and its properties.
        /// </summary>
        /// <param name="isdisposing"></param>
        protected void Dispose(bool isdisposing)
        {
            // Dispose only drops references, clearing the shared static and the graphics object;
            // it calls nothing on them. bDisposed makes repeat calls do nothing.
            if (!this.bDisposed)
            {
                if (isdisposing)
                {
                    if (BELLATIXGraphics != null)
                    {
                        // Clearing the static lets the next Instance call build a fresh
                        // DirectX-backed object.
                        BELLATIXGraphics = null;
                    }
                    if (this.m_BELLATIXGraphics != null)
                    {
                        m_BELLATIXGraphics = null;
                    }
                }
                this.bDisposed = true;
            }
        }
        #endregion
    }
}
