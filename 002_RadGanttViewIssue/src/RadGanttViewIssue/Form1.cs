using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;

namespace RadGanttViewIssue
{
    public class Form1 : Form
    {
        /// <summary>
        /// Only passes disposal on to the base form; this form holds no resources of its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
