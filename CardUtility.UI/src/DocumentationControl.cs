using CardUtility.Core;
using CardUtility.Properties;
using System.Windows.Forms;

namespace CardUtility.UI
{
    /// <summary>
    /// Windows form control for Documentation. 
    /// Implements IDocumentationControl.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl" />
    public partial class DocumentationControl : UserControl, IDocumentationControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentationControl"/> class.
        /// </summary>
        public DocumentationControl()
        {
            // show the documentation section
            InitializeComponent();

            // fill the available area
            this.pnl_Documentation.Dock = DockStyle.Fill;

            // load text from resource 
            this.rtb_Documentation.Rtf = Resources.Documentation;

        }
    }
}
