    /// <summary>
    /// Nine localized texts, each looked up once through LookupTextOther with no arguments and kept
    /// in static readonly fields.
    /// </summary>
    internal sealed class MessageTexts
    {
        /// <summary>
        /// Static initializers run at most once per application domain, before the first use of the
        /// class. These strings therefore reflect the lookup made at that time and do not follow
        /// later changes to the resources or culture. A failing lookup surfaces as a
        /// TypeInitializationException on first access.
        /// </summary>
        public static readonly string MessageTextOne = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292505), new string[0]);
        public static readonly string MessageTextTwo = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292491), new string[0]);
        public static readonly string MessageTextThree = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292533), new string[0]);
        public static readonly string MessageTextFour = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292519), new string[0]);
        public static readonly string MessageTextFive = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292561), new string[0]);
        public static readonly string MessageTextSix = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292547), new string[0]);
        public static readonly string MessageTextSeven = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292557), new string[0]);
        public static readonly string MessageTextEight = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292607), new string[0]);
        public static readonly string MessageTextNine = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000292585), new string[0]);
    }
