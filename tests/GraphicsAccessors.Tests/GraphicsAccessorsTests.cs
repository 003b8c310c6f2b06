/*
 * Tests GraphicsAccessors by writing policy values to the registry and reading them back through
 * the current session, an explicit session id or a GUID key. Store records each session it writes
 * to, so Dispose can delete that session's whole key. Each test with an explicit session uses its
 * own id or a fresh GUID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;
using Obrotro.GroupPolicy.Accessors;
using Obrotro.GroupPolicy.GpfxObjects;
using Xunit;

namespace Obrotro.GroupPolicy.Tests
{
    // Each test stores its policies under a session of its own, and removes them afterwards.
    public class GraphicsAccessorsTests : IDisposable
    {
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE, as DeleteSubKeyTree needs; Store adds the hive itself.
        /// </summary>
        private const string PoliciesKey = @"SOFTWARE\Policies\Obrotro\GroupPolicy\";

        private readonly List<string> sessions = new List<string>();

        private void Store(object session, string name, object value)
        {
            sessions.Add(session.ToString());
            // Registry.SetValue creates missing keys; an int is stored as a DWORD and a string as
            // a string value.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + PoliciesKey + session + @"\GraphicsPolicies", name, value);
        }

        public void Dispose()
        {
            foreach (string session in sessions)
            {
                // Sessions may repeat in the list; with throwOnMissingSubKey false, deleting an
                // already removed key does nothing.
                Registry.LocalMachine.DeleteSubKeyTree(PoliciesKey + session, false);
            }
        }

        [Fact]
        public void InitializeReadsTheCurrentSessionOnce()
        {
            Store(Process.GetCurrentProcess().SessionId, "FramesPerSecond", 24);

            GraphicsAccessors.Initialize();

            Assert.Equal(24, GraphicsAccessors.Settings.FramesPerSecond);
            // Nothing is stored for this one, so the expected 10 comes from the property's
            // default.
            Assert.Equal(10, GraphicsAccessors.Settings.TargetedMinimumFramesPerSecond);
            // The test expects a second Initialize to fail once Settings is set.
            Assert.Throws<InvalidOperationException>(() => GraphicsAccessors.Initialize());
        }

        [Fact]
        public void SessionIdReadsThatSessionOnly()
        {
            Store(91001, "FramesPerSecond", 15);
            // A second session with another value shows that only session 91001 is read.
            Store(91002, "FramesPerSecond", 60);

            Assert.Equal(15, new GraphicsAccessors(91001).FramesPerSecond);
        }

        [Fact]
        public void SessionKeyReadsThePoliciesUnderIt()
        {
            Guid key = Guid.NewGuid();
            // Stored in the "B" form so the key name matches the one PolicySettingsBase builds
            // from the GUID.
            Store(key.ToString("B"), "WatermarkTransparency", 40);

            Assert.Equal(40, new GraphicsAccessors(key).WatermarkTransparency);
        }

        [Fact]
        public void LockAndPreloadKeepTheValuesReadInTheConstructor()
        {
            int session = Process.GetCurrentProcess().SessionId;
            Store(session, "FramesPerSecond", 20);
            GraphicsAccessors settings = new GraphicsAccessors(LockSetting.Lock, CacheSetting.Preload);

            // Changing the store after construction must not change the value that was preloaded
            // and locked in the constructor.
            Store(session, "FramesPerSecond", 40);

            Assert.Equal(20, settings.FramesPerSecond);
        }

        [Fact]
        public void StoredValuesAndDefaultsReadBackAsTheirTypes()
        {
            Store(91003, "LossyCompressionThreshold", 1000);
            Store(91003, "EnableHeavyweightCompression", 1);
            Store(91003, "LossyCompressionLevel", 3);
            Store(91003, "WatermarkCustomText", "confidential");
            GraphicsAccessors settings = new GraphicsAccessors(91003);

            Assert.Equal(1000, settings.LossyCompressionThreshold);
            Assert.True(settings.EnableHeavyweightCompression);
            Assert.Equal(EnumLossy.LOSSY_COMPRESSION_HIGH, settings.LossyCompressionLevel);
            Assert.Equal("confidential", settings.WatermarkCustomText);
            // These two are not stored, so these assertions check their defaults.
            Assert.True(settings.TWAINRedirectionEnable);
            Assert.Equal(EnumVisualQuality.Medium, settings.VisualQuality);
        }

        [Fact]
        public void UnreadableValuesGiveTheSecureDefault()
        {
            // Strings that cannot be converted to bool or to the enum make the read fail, so the
            // secure defaults are expected.
            Store(91004, "TWAINRedirectionEnable", "junk");
            Store(91004, "VisualQuality", "junk");
            GraphicsAccessors settings = new GraphicsAccessors(91004);

            Assert.False(settings.TWAINRedirectionEnable);
            Assert.Equal(EnumVisualQuality.Medium, settings.VisualQuality);
        }

        [Fact]
        public void InitialSettingsAreKeptWhileAbsoluteOnesFollowTheStore()
        {
            Store(91005, "PersistentCache", 100);
            Store(91005, "FramesPerSecond", 10);
            GraphicsAccessors settings = new GraphicsAccessors(91005);
            Assert.Equal(100, settings.PersistentCache);
            Assert.Equal(10, settings.FramesPerSecond);

            // The test expects PersistentCache to keep its first value and FramesPerSecond to
            // follow the new one.
            Store(91005, "PersistentCache", 200);
            Store(91005, "FramesPerSecond", 25);

            Assert.Equal(100, settings.PersistentCache);
            Assert.Equal(25, settings.FramesPerSecond);
        }
    }
}
