/*
 * Subclasses BaseViewUserControl without adding members, inheriting its visibility hook, slide
 * animation and SetLanguage call.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CALVIVO.View
{
   public class ResourceItemBase:BaseViewUserControl
    {
       public ResourceItemBase()
       {

       }
    }
}
