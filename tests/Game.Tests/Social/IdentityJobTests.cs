using System;
using System.IO;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Identity;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class IdentityJobTests
    {
        [Fact]
        public void StartFindsTheSameEditorIdentityEachLaunchAndSetsUpTheNewUser()
        {
            string data = Path.Combine(Path.GetTempPath(), "identity-" + Guid.NewGuid().ToString("N"));
            var context = SocialJobContext.Create(data);
            var identity = context.Get<IdentityProvider>();

            Assert.True(identity.HasIdentity());
            Assert.Equal("EditorUseOnly", context.Get<AuthTokenProvider>().GetCurrentAuthToken());
            Assert.Contains("Penelopea", context.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Heroes.Keys);
            Assert.Equal(1000, context.Get<UserService>().GetTagValue(UserTag.EloPve));

            Assert.Equal(identity.GetIdentity(), SocialJobContext.Create(data).Get<IdentityProvider>().GetIdentity());
            Directory.Delete(data, true);
        }
    }
}
