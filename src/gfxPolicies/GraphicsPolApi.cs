/*
 * Exposes graphics and display policy values as read-only typed properties on a PolicySettingsBase
 * subclass, along with the enums those values use. Each getter calls the inherited FindSetting
 * with the wanted type and passes no key of its own, while its PolicySettingAttribute records the
 * phase, the path, the value name, a default and a secure default. Bool settings are fetched as
 * int and turned into bool, so any nonzero stored number reads as true. One shared instance is
 * built through Initialize and published in Settings. The public constructors instead build
 * standalone instances for an explicit session id, session key, or locking and caching choice,
 * each calling Init before returning.
 */
using Obrotro.GroupPolicy.Accessors;

namespace Obrotro.GroupPolicy.GpfxObjects
{
    /// <summary>
    /// Region headings in this class do not always match the Phase in the attributes below; the
    /// attribute is what marks a setting Absolute or Initial.
    /// </summary>
    public class GraphicsAccessors : PolicySettingsBase
    {
        #region Static Accessors

        // Use this property to access accessors.
        public static GraphicsAccessors Settings { get; private set; }

        /// <summary>
        /// Same as Initialize(false): the shared instance keeps whatever Caching the private
        /// constructor leaves in place.
        /// </summary>
        public static void Initialize()
        {
            Initialize(false);
        }

        public static void Initialize(bool preload)
        {
            // Guards the one-time setup: a second call throws InvalidOperationException rather
            // than replacing the instance that other code may already hold through Settings.
            if (Settings != null)
            {
                throw new System.InvalidOperationException("GraphicsAccessors.Initialize called repeatedly");
            }

            // Settings is assigned before Init runs, so if Init throws, Settings stays non-null
            // and any later Initialize call hits the guard above.
            Settings = new GraphicsAccessors();
            if (preload)
            {
                // Caching is chosen before Init is called, so the Preload choice is already set on
                // the instance by the time Init runs.
                Settings.Caching = CacheSetting.Preload;
            }

            Settings.Init();
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Builds an independent instance bound to a numeric session id; it is not stored in
        /// Settings and leaves the shared instance alone. ExplicitSession is set before Init so it
        /// is in place while Init runs.
        /// </summary>
        public GraphicsAccessors(int sessionId)
        {
            this.ExplicitSession = sessionId;
            Init();
        }

        /// <summary>
        /// Works like the session-id constructor, but identifies the session by a Guid through
        /// ExplicitSessionKey.
        /// </summary>
        public GraphicsAccessors(System.Guid sessionKey)
        {
            this.ExplicitSessionKey = sessionKey;
            Init();
        }

        /// <summary>
        /// Lets the caller pick locking and caching up front; both are assigned before Init.
        /// </summary>
        public GraphicsAccessors(LockSetting locking, CacheSetting caching)
        {
            this.Locking = locking;
            this.Caching = caching;
            Init();
        }

        /// <summary>
        /// Called only from Initialize, and unlike the public constructors it does not call Init,
        /// because Initialize has to set Caching first and then calls Init itself.
        /// </summary>
        private GraphicsAccessors()
        {
        }
        #endregion

        #region Absolute accessors

        /// <summary>
        /// The getter passes no identifier to FindSetting; the setting it stands for is described
        /// only by this attribute, here with both defaults LOSSY_COMPRESSION_MEDIUM (value 2).
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "LossyCompressionLevel", Default = EnumLossy.LOSSY_COMPRESSION_MEDIUM, SecureDefault = EnumLossy.LOSSY_COMPRESSION_MEDIUM)]
        public EnumLossy LossyCompressionLevel { get { return FindSetting<EnumLossy>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "LossyCompressionThreshold", Default = int.MaxValue, SecureDefault = int.MaxValue)]
        public int LossyCompressionThreshold { get { return FindSetting<int>(); } }
        /// <summary>
        /// Fetched as int and mapped to bool: a stored 0 gives false and any other number, such as
        /// 1 or 2, gives true. Every bool property in this class uses this same pattern.
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "MovingImageCompressionConfiguration", Default = true, SecureDefault = true)]
        public bool MovingImageCompressionConfiguration { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "TargetedMinimumFramesPerSecond", Default = 10, SecureDefault = 10)]
        public int TargetedMinimumFramesPerSecond { get { return FindSetting<int>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "MinimumAdaptiveDisplayJpegQuality", Default = EnumAdaptiveDisplayJpegQuality.NORMAL, SecureDefault = EnumAdaptiveDisplayJpegQuality.NORMAL)]
        public EnumAdaptiveDisplayJpegQuality MinimumAdaptiveDisplayJpegQuality { get { return FindSetting<EnumAdaptiveDisplayJpegQuality>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "ProgressiveCompressionThreshold", Default = int.MaxValue, SecureDefault = int.MaxValue)]
        public int ProgressiveCompressionThreshold { get { return FindSetting<int>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "ProgressiveCompressionLevel", Default = EnumProgressiveCompressionLevel.NONE, SecureDefault = EnumProgressiveCompressionLevel.NONE)]
        public EnumProgressiveCompressionLevel ProgressiveCompressionLevel { get { return FindSetting<EnumProgressiveCompressionLevel>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "EnableHeavyweightCompression", Default = false, SecureDefault = false)]
        public bool EnableHeavyweightCompression { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "TWAINCompressionLevel", Default = EnumTWAINCompressionLevel.MEDIUM, SecureDefault = EnumTWAINCompressionLevel.MEDIUM)]
        public EnumTWAINCompressionLevel TWAINCompressionLevel { get { return FindSetting<EnumTWAINCompressionLevel>(); } }
        /// <summary>
        /// The only setting in this class whose Default (true) and SecureDefault (false) differ.
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "TWAINRedirectionEnable", Default = true, SecureDefault = false)]
        public bool TWAINRedirectionEnable { get { return FindSetting<int>() == 0 ? false : true; } }
        #endregion

        #region Initial accessors
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "AllowQueueandToss", Default = true, SecureDefault = true)]
        public bool AllowQueueandToss { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "AllowImageCaching", Default = true, SecureDefault = true)]
        public bool AllowImageCaching { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "MaxDisplayMemory", Default = 0, SecureDefault = 0)]
        public int MaxDisplayMemory { get { return FindSetting<int>(); } }
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "DisplayDegradePolicy", Default = EnumDisplayDegrade.DEGRADE_COLOR_DEPTH_FIRST, SecureDefault = EnumDisplayDegrade.DEGRADE_COLOR_DEPTH_FIRST)]
        public EnumDisplayDegrade DisplayDegradePolicy { get { return FindSetting<EnumDisplayDegrade>(); } }
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "DisplayDegradeNotifyUser", Default = false, SecureDefault = false)]
        public bool DisplayDegradeNotifyUser { get { return FindSetting<int>() == 0 ? false : true; } }
        #endregion

        #region Absolute accessors
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "AllowSpeedFlash", Default = EnumSpeedFlash.SPEEDFLASH_LOWBW, SecureDefault = EnumSpeedFlash.SPEEDFLASH_LOWBW)]
        public EnumSpeedFlash AllowSpeedFlash { get { return FindSetting<EnumSpeedFlash>(); } }
        /// <summary>
        /// Marked Phase.Initial even though it sits in an Absolute region, as are
        /// EnableDynamicPreview and LegacyGraphicsMode below.
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "PersistentCache", Default = 3000000, SecureDefault = 3000000)]
        public int PersistentCache { get { return FindSetting<int>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "FramesPerSecond", Default = 30, SecureDefault = 30)]
        public int FramesPerSecond { get { return FindSetting<int>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "VisualQuality", Default = EnumVisualQuality.Medium, SecureDefault = EnumVisualQuality.Medium)]
        public EnumVisualQuality VisualQuality { get { return FindSetting<EnumVisualQuality>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "ExtraColorCompressionThreshold", Default = 8192, SecureDefault = 8192)]
        public int ExtraColorCompressionThreshold { get { return FindSetting<int>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "ExtraColorCompression", Default = false, SecureDefault = false)]
        public bool ExtraColorCompression { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "EnableDynamicPreview", Default = true, SecureDefault = true)]
        public bool EnableDynamicPreview { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "LegacyGraphicsMode", Default = false, SecureDefault = false)]
        public bool LegacyGraphicsMode { get { return FindSetting<int>() == 0 ? false : true; } }
        #endregion

        #region Absolute accessors
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "AllowVisuallyLosslessCompression", Default = false, SecureDefault = false)]
        public bool AllowVisuallyLosslessCompression { get { return FindSetting<int>() == 0 ? false : true; } }
        #endregion

        #region Absolute accessors
        /// <summary>
        /// Read from the FramehawkPolicies path rather than GraphicsPolicies, like the port range
        /// after it.
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "FramehawkPolicies", Value = "EnableFramehawkDisplayChannel", Default = false, SecureDefault = false)]
        public bool EnableFramehawkDisplayChannel { get { return FindSetting<int>() == 0 ? false : true; } }
        #endregion

        #region Initial accessors
        /// <summary>
        /// Returned as the raw string, for example "3224,3324"; nothing here splits it into two
        /// numbers or checks them.
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "FramehawkPolicies", Value = "FramehawkDisplayChannelPortRange", Default = "3224,3324", SecureDefault = "3224,3324")]
        public string FramehawkDisplayChannelPortRange { get { return FindSetting<string>(); } }
        #endregion

        #region Absolute accessors
        /// <summary>
        /// The property name differs from the attribute's Value, VideoCodec; the same holds for
        /// PreferredColorDepthForSimpleGraphics and for the Watermark-prefixed properties whose
        /// Values start with Include.
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "VideoCodec", Default = EnumVideoCodecUsage.UseVideoCodecIfPreferred, SecureDefault = EnumVideoCodecUsage.UseVideoCodecIfPreferred)]
        public EnumVideoCodecUsage UseVideoCodecForCompression { get { return FindSetting<EnumVideoCodecUsage>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "PreferredColorDepth", Default = EnumPreferredColorDepth.ColorDepth24Bit, SecureDefault = EnumPreferredColorDepth.ColorDepth24Bit)]
        public EnumPreferredColorDepth PreferredColorDepthForSimpleGraphics { get { return FindSetting<EnumPreferredColorDepth>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "UseHardwareEncodingForVideoCodec", Default = true, SecureDefault = true)]
        public bool UseHardwareEncodingForVideoCodec { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "OptimizeFor3dWorkload", Default = false, SecureDefault = false)]
        public bool OptimizeFor3dWorkload { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "ScreenSharing", Default = false, SecureDefault = false)]
        public bool ScreenSharing { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "DisplayLosslessIndicator", Default = false, SecureDefault = false)]
        public bool DisplayLosslessIndicator { get { return FindSetting<int>() == 0 ? false : true; } }
        #endregion

        #region Absolute accessors
        /// <summary>
        /// Turns the watermark on; the Include, style, text and transparency settings that follow
        /// are read on their own, and nothing in this class links them to this flag.
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "EnableSessionWatermark", Default = false, SecureDefault = false)]
        public bool EnableSessionWatermark { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "WatermarkStyle", Default = EnumWatermarkStyle.StyleMultiple, SecureDefault = EnumWatermarkStyle.StyleMultiple)]
        public EnumWatermarkStyle WatermarkStyle { get { return FindSetting<EnumWatermarkStyle>(); } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "IncludeLogonUsername", Default = true, SecureDefault = true)]
        public bool WatermarkIncludeLogonUsername { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "IncludeVDAHostname", Default = true, SecureDefault = true)]
        public bool WatermarkIncludeVDAHostName { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "IncludeVDAIPAddress", Default = false, SecureDefault = false)]
        public bool WatermarkIncludeVDAIPAddress { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "IncludeClientIPAddress", Default = false, SecureDefault = false)]
        public bool WatermarkIncludeClientIPAddress { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "IncludeConnectTime", Default = false, SecureDefault = false)]
        public bool WatermarkIncludeConnectTime { get { return FindSetting<int>() == 0 ? false : true; } }
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "WatermarkCustomText", Default = "", SecureDefault = "")]
        public string WatermarkCustomText { get { return FindSetting<string>(); } }
        /// <summary>
        /// Read as a plain int with default 17; no range is enforced here.
        /// </summary>
        [PolicySettingAttribute(Phase = Phase.Absolute, Path = "GraphicsPolicies", Value = "WatermarkTransparency", Default = 17, SecureDefault = 17)]
        public int WatermarkTransparency { get { return FindSetting<int>(); } }
        #endregion

        #region Initial accessors
        [PolicySettingAttribute(Phase = Phase.Initial, Path = "GraphicsPolicies", Value = "AllowWindowsScreenLock", Default = false, SecureDefault = false)]
        public bool AllowWindowsScreenLock { get { return FindSetting<int>() == 0 ? false : true; } }
        #endregion
    }

    /// <summary>
    /// Members are declared out of numeric order: NORMAL 0, HIGH 1, LOW 2, ULTRAHIGH 3, VERYHIGH 4.
    /// Comparing the numbers therefore does not rank quality; LOW (2) is greater than HIGH (1).
    /// </summary>
    public enum EnumAdaptiveDisplayJpegQuality
    {
        ULTRAHIGH = 3,
        VERYHIGH = 4,
        HIGH = 1,
        NORMAL = 0,
        LOW = 2,
    }

    /// <summary>
    /// DEGRADE_COLOR_DEPTH_FIRST is 0, so it matches both the attribute default and
    /// default(EnumDisplayDegrade).
    /// </summary>
    public enum EnumDisplayDegrade
    {
        DEGRADE_COLOR_DEPTH_FIRST = 0,
        DEGRADE_RESOLUTION_FIRST = 1,
    }

    /// <summary>
    /// Values rise with the level, from NONE 0 to HIGH 3, so numeric comparison here follows the
    /// names.
    /// </summary>
    public enum EnumLossy
    {
        LOSSY_COMPRESSION_NONE = 0,
        LOSSY_COMPRESSION_LOW = 1,
        LOSSY_COMPRESSION_MEDIUM = 2,
        LOSSY_COMPRESSION_HIGH = 3,
    }

    /// <summary>
    /// ColorDepth24Bit is 1 and ColorDepth16Bit is 0, so default(EnumPreferredColorDepth) is the
    /// 16-bit member, not the 24-bit default named in the attribute.
    /// </summary>
    public enum EnumPreferredColorDepth
    {
        ColorDepth24Bit = 1,
        ColorDepth16Bit = 0,
        ColorDepth8Bit = 2,
    }

    /// <summary>
    /// No member has value 1, and values rise as the named level falls, from ULTRAHIGH 2 to LOW 6;
    /// a stored 1 would become an unnamed enum value.
    /// </summary>
    public enum EnumProgressiveCompressionLevel
    {
        NONE = 0,
        ULTRAHIGH = 2,
        VERYHIGH = 3,
        HIGH = 4,
        MEDIUM = 5,
        LOW = 6,
    }

    /// <summary>
    /// SPEEDFLASH_LOWBW (2) is the default in the AllowSpeedFlash attribute, not the zero member
    /// SPEEDFLASH_OFF.
    /// </summary>
    public enum EnumSpeedFlash
    {
        SPEEDFLASH_OFF = 0,
        SPEEDFLASH_ON = 1,
        SPEEDFLASH_LOWBW = 2,
    }

    /// <summary>
    /// Values rise with the level, from NONE 0 to HIGH 3; MEDIUM (2) is the default in the
    /// TWAINCompressionLevel attribute.
    /// </summary>
    public enum EnumTWAINCompressionLevel
    {
        NONE = 0,
        LOW = 1,
        MEDIUM = 2,
        HIGH = 3,
    }

    /// <summary>
    /// UseVideoCodecIfPreferred (2) is the attribute default, while default(EnumVideoCodecUsage) is
    /// UseVideoCodecIfAvailable (0).
    /// </summary>
    public enum EnumVideoCodecUsage
    {
        UseVideoCodecIfAvailable = 0,
        DoNotUseVideoCodec = 1,
        UseVideoCodecIfPreferred = 2,
        ActivelyChangingRegions = 3,
    }

    /// <summary>
    /// Values grow as quality drops, from AlwaysLossless 0 up to Low 4, with Medium (3) as the
    /// attribute default.
    /// </summary>
    public enum EnumVisualQuality
    {
        AlwaysLossless = 0,
        BuildToLossless = 1,
        High = 2,
        Medium = 3,
        Low = 4,
    }

    public enum EnumWatermarkStyle
    {
        StyleMultiple = 0,
        StyleSingle = 1,
    }
}
