using System.Windows.Forms;
using CurveHandler.PCL;
using CurveHandler.Windows.Services;

namespace CurveHandler.Windows
{
    /// <summary>
    /// Advanced mode: open, edit and save a curve file, and read, write and clear curves on an
    /// instrument.
    /// </summary>
    public class CurveHandlerUIWindows : Form
    {
        private readonly CurveHandlerSecurity curveHandlerSecurity = new CurveHandlerSecurity();

        public CurveHandlerUIWindows()
        {
            CurveUser = curveHandlerSecurity.GetUserInformation();
        }

        public CurveUser CurveUser { get; private set; }

        public void OpenFile(string path)
        {
        }
    }
}
