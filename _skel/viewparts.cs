// SKELETON (owner: view parts helper) — replace with real classes, then delete this file.
using System; using System.Drawing; using System.Windows.Forms; using melteNor.HE2.Data; using melteNor.UI;
namespace melteNor.HE2.UI {
 public class Button_Icons { internal static Bitmap Color_Red, Color_Green, Color_Blue, Color_Brown, Color_Orange, Color_Violet, Color_Yellow; }
}
