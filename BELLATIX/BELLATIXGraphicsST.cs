using System;

namespace BELLATIX
{
    /// <summary>
    /// BELLATIXGraphicST class is used to create a instance of a graphics device (DX or DXF). 
    ///  There is a single DX instance and there is a single DXF class instance.
    /// </summary>
    class BELLATIXGraphicsST: IDisposable
    {
        #region BELLATIXGraphics and DXF properties
        private bool bDisposed;
        /// <summary>
        /// Shared instance returned by Instance and replaced by DXFInstance.
        /// </summary>
        private static BELLATIXGraphicsST BELLATIXGraphics;
        public EvnoDor.AllBase m_BELLATIXGraphics;
        public String m_dxf;
        #endregion
        private BELLATIXGraphicsST()
        {
            m_BELLATIXGraphics = new EvnoDor.DirectXGraphics();
        }
        private BELLATIXGraphicsST(String dxf)
        {
            m_dxf = dxf;
            m_BELLATIXGraphics = new EvnoDor.DXF(dxf);
        }

        #region DXFInstance(String dxffile)
        /// <summary>
        /// Create a new instance of DXF.
        /// </summary>
        /// <param name="dxffile"></param>
        /// <returns></returns>
        public static BELLATIXGraphicsST DXFInstance(String dxffile)
        {
            // Each call replaces the shared instance without disposing the old one, so Instance
            // then returns the DXF-backed object.
            BELLATIXGraphics = new BELLATIXGraphicsST(dxffile);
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
