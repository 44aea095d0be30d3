using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reflection;
using System.Globalization;
using System.Resources;

namespace Thermometer
{
    /// <summary>
    /// Translate.
    /// </summary>
    [ContentProperty("Text")]
    public class Translate : IMarkupExtension
    {
        private readonly CultureInfo ci;
        const string ResourceId = "Thermometer.AppResources";
        /// <summary>
        /// Built lazily and shared by all instances, so the resource set is loaded once on first
        /// translation.
        /// </summary>
        private static readonly Lazy<ResourceManager> ResMgr = new Lazy<ResourceManager>(() => new ResourceManager(ResourceId, typeof(Translate).GetTypeInfo().Assembly));


        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Thermometer.Translate"/> class.
        /// </summary>
        public Translate()
        {
            // The culture is captured once when the extension is created, so a later culture
            // change affects only newly created extensions.
            ci = CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Provides the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="serviceProvider">Service provider.</param>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null key yields an empty string instead of a failed lookup.
            if (Text == null)
                return string.Empty;

            // Text is used as the resource key.
            string translation = ResMgr.Value.GetString(Text, ci);
            if (translation == null) {
                // A missing key falls back to the key itself, so an untranslated text still shows
                // something readable.
                translation = Text;
            }
            return translation;
        }
    }
}
