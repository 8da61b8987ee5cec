/*
 * Assembly-level attributes that each carry one setting. The setting is fixed in the constructor
 * and exposed through a read-only property, and the attributes hold no other logic. AttributeUsage
 * leaves AllowMultiple at its default of false, so an assembly can apply each attribute at most
 * once.
 */
using System;
using Ralbevel.Localization;

namespace Ralbevel.ApplicationUtils
{
    /// <summary>
    /// Stores the Options value given where the attribute is applied to the assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class SyreFenFeatures : Attribute
    {
        private Options options;
        public SyreFenFeatures(Options options) { this.options = options; }
        public Options Options { get { return options; } }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyUseFeaturesAttribute : Attribute
    {
        private USE_FEATURES[] useFeatures;
        /// <summary>
        /// Because of params, applying the attribute with no arguments stores an empty array rather
        /// than null.
        /// </summary>
        public AssemblyUseFeaturesAttribute(params USE_FEATURES[] list) { useFeatures = list; }
        public USE_FEATURES[] UseFeatures { get { return useFeatures; } }
    }

    /// <summary>
    /// Records which TranslationProviderType the assembly declares.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyTranslationProvider : Attribute
    {
        private TranslationProviderType translationProvider;
        public AssemblyTranslationProvider(TranslationProviderType translationProvider) { this.translationProvider = translationProvider; }
        public TranslationProviderType TranslationProvider { get { return translationProvider; } }
    }

    /// <summary>
    /// Wraps a single EMREGSYSMODEL value given at the application site.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyEMRegSysVersionAttribute : Attribute
    {
        private EMREGSYSMODEL emRegSysVersion;
        public AssemblyEMRegSysVersionAttribute(EMREGSYSMODEL version) { emRegSysVersion = version; }
        public EMREGSYSMODEL EMRegSysVersion { get { return emRegSysVersion; } }
    }

    /// <summary>
    /// The backing field is named videoSitesVersion and the property is named SolteVanVersion; both
    /// refer to the same stored value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblySolteVanVersionAttribute : Attribute
    {
        private SOLTEVANVERSION videoSitesVersion;
        public AssemblySolteVanVersionAttribute(SOLTEVANVERSION version) { videoSitesVersion = version; }
        public SOLTEVANVERSION SolteVanVersion { get { return videoSitesVersion; } }
    }

    /// <summary>
    /// Carries one boolean; false is stored just as true is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblySearchForUpdateAttribute : Attribute
    {
        private bool searchForUpdate;
        public AssemblySearchForUpdateAttribute(bool bSearchForUpdate) { searchForUpdate = bSearchForUpdate; }
        public bool SearchForUpdate { get { return searchForUpdate; } }
    }
}
