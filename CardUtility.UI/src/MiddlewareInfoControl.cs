using System.Windows.Forms;
using CardUtility.Core;

namespace CardUtility.UI
{
    /// <summary>
    /// Shows the installed middleware and, per card series, the processor and series 8 settings in
    /// force, as the shared platform data holds them.
    /// </summary>
    public partial class MiddlewareInfoControl : UserControl, IMiddlewareInfoControl
    {
        public MiddlewareInfoControl()
        {
            InitializeComponent();
            // Overrides the designer's fixed panel size so the panel fills the control.
            pnl_MiddlewareInfo.Dock = DockStyle.Fill;
        }

        public void SetMiddlewareInfo()
        {
            var platformData = CentralData.CentralData.PlatformData;

            dgv_InstalledMiddleware.Rows.Clear();
            dgv_CardSeries.Rows.Clear();

            // Nothing is known before the card environment has started.
            if (platformData == null)
            {
                return;
            }

            dgv_InstalledMiddleware.Rows.Add("Gemalto middleware:", Installed(platformData.IsGemaltoMiddlewareInstalled));
            dgv_InstalledMiddleware.Rows.Add("Oberthur middleware:", platformData.IsLatestOTMiddlewareInstalled ? "Installed (latest)"
                : platformData.IsAnyOTMiddlewareInstalled ? "Installed (older version)" : Installed(false));
            dgv_InstalledMiddleware.Rows.Add("Series 9 PIV/CIV middleware:", Installed(platformData.IsS09PIVCIVMiddlewareInstalled));
            dgv_InstalledMiddleware.Rows.Add("Series 10 PIV/CIV middleware:", Installed(platformData.IsS10PIVCIVMiddlewareInstalled));

            dgv_CardSeries.Rows.Add("Series 6 processor:", platformData.Series6ActiveProcessor.ToString());
            dgv_CardSeries.Rows.Add("Series 8 processor:", platformData.Series8ActiveProcessor.ToString());
            dgv_CardSeries.Rows.Add("Series 9 processor:", platformData.Series9ActiveProcessor.ToString());
            dgv_CardSeries.Rows.Add("Series 10 processor:", platformData.Series10ActiveProcessor.ToString());
            dgv_CardSeries.Rows.Add("Series 8 middleware:", platformData.Series8ActiveMiddleware.ToString());
            dgv_CardSeries.Rows.Add("Series 8 enrollment mode:", platformData.Series8EnrollmentMode.ToString());
        }

        private static string Installed(bool isInstalled)
        {
            return isInstalled ? "Installed" : "Not installed";
        }
    }
}
