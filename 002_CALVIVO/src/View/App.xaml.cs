using System.Reflection.Emit;
using System.Security;
using System.Windows;
using CALVIVO.Common;
using CALVIVO.Model;
[assembly: SecurityTransparent] 
namespace CALVIVO.View
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App
    {
        public void test()
        {
            
        }

   }
}
