/*
 * Partial App class with a single empty public test method; it adds no behavior here.
 */
using System.Reflection.Emit;
using System.Windows;
using CALVIVO.Common;
using CALVIVO.Model;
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
