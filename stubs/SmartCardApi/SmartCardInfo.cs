// Stand-in for the outside smart-card API's SmartCardInfo namespace: what is known of a card
// (series, manufacturer, applets) and its dump, taken from the simulated card.
using System.Collections.Generic;
using System.Text;

namespace SmartCardInfo
{
    public interface IAppletInfo
    {
        string Name { get; }
    }

    public class AppletInfo : IAppletInfo
    {
        public string Name { get; set; }
    }

    public class AppletDefinition
    {
        public List<IAppletInfo> Applets { get; set; } = new List<IAppletInfo>();
    }

    public class CardFeatures
    {
        public AppletDefinition ActiveAppletDefinition { get; set; } = new AppletDefinition();
    }

    public class SCardInfo
    {
        public uint CardSeries { get; set; }
        public string CardSeriesString { get; set; }
        public string Manufacturer { get; set; }
        public string ATR { get; set; }
        public CardFeatures CardFeatures { get; set; } = new CardFeatures();
    }

    public static class DumpDetails
    {
        public static void DumpSCardInfoToString(SCardInfo cardInfo, out string dump)
        {
            var text = new StringBuilder();
            text.AppendLine("Card Series: " + cardInfo.CardSeries);
            text.AppendLine("Card Series Name: " + cardInfo.CardSeriesString);
            text.AppendLine("Manufacturer: " + cardInfo.Manufacturer);
            text.AppendLine("ATR: " + cardInfo.ATR);
            foreach (var applet in cardInfo.CardFeatures.ActiveAppletDefinition.Applets)
                text.AppendLine("Applet: " + applet?.Name);
            dump = text.ToString();
        }
    }
}
