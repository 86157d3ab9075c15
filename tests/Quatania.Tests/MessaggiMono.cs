using System.Reflection;
using System.Windows.Forms;

namespace Quatania.Tests
{
  internal static class MessaggiMono
  {
    // il testo di una finestra di messaggio di Mono; null per le altre finestre
    public static string Testo(Form f)
    {
      FieldInfo testo = f?.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
      return (string)testo?.GetValue(f);
    }
  }
}
