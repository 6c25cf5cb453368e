/*
 * Contract for the main window. Through it a presenter reaches each sub-control and the two tab
 * pages, switches the active tab, and hides controls on the card tab. It also carries shared state
 * that the presenter both reads and writes: the active reader's device id and a flag marking card
 * changes in progress.
 */
using CardUtility.CrossCutter;
using CardUtility.Model.Device;
using System.Collections.Generic;

namespace CardUtility.Core
{
    public interface IMainForm
    {
        void UpdateReaderList(List<CardReader> readers);
        IMainFormPresenter Presenter { get; set; }
        string ActiveReaderDeviceId { get; set; }
        bool CardChangesInProgress { get; set; }

        ICardReaderListControl CardReaderListControl { get; }

        ICardReaderDetailsControl CardReaderDetailsControl { get; }

        ICardDetailsControl CardDetailsControl { get; }

        ICardAdvancedInfoControl CardAdvancedInfoControl { get; }

        IKeyContainerListControl KeyContainerListControl { get; }

        ICertificateDetailsControl CertificateDetailsControl { get; }

        IMiddlewareInfoControl MiddlewareInfoControl { get; }

        IDocumentationControl DocumentationControl { get; }

        IProgressControl ProgressControl { get; }

        IDiagnosticCheckControl DiagnosticCheckControl { get; }

        IDiagnosticCheckOutputControl DiagnosticCheckOutputControl { get; }

        System.Windows.Forms.TabPage TabCardReaderManagement { get; }

        System.Windows.Forms.TabPage TabCardManagement { get; }

        void ChangeActiveTab(System.Windows.Forms.TabPage tab);

        /// <summary>
        /// This takes any ICardUtilityControl, so any card-tab control that implements that base
        /// can be shown alone while the others are hidden.
        /// </summary>
        void HideOtherControlsOnCardTab(ICardUtilityControl controlToShow);
        void HideAllControlsOnCardTab();
        void UpdateMiddlewareInfo();
    }
}
