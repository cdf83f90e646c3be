using System.Windows;
using System.Windows.Data;
using Norremex.Communication;
using Norremex.Languages;
using Norremex.Logger.Struct;

namespace Norremex
{
    /// <summary>
    /// The state the pages share. No field here is of a WPF value type, so this class loads
    /// without the WPF assemblies.
    /// </summary>
    public static class Global
    {
        public static Informations Informations = new Informations();
        public static Config Config = new Config();
        internal static CommunicationProcess commProcess;
        public static CulturesHelper CulturesHelper;
        public static XmlDataProvider xmlDocument;

        /// <summary>
        /// Binds target's dp to path on source.
        /// </summary>
        public static void setBinding(DependencyObject target, DependencyProperty dp, object source, string path,
            BindingMode mode = BindingMode.Default, IValueConverter converter = null)
        {
            Binding binding = new Binding(path);
            binding.Source = source;
            binding.Mode = mode;
            binding.Converter = converter;
            BindingOperations.SetBinding(target, dp, binding);
        }

        public static void setBinding(DependencyObject target, DependencyProperty dp, object source, string path, IValueConverter converter)
        {
            setBinding(target, dp, source, path, BindingMode.Default, converter);
        }
    }
}
