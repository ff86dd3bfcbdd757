/*
 * Starts the app as a returning player and checks that the one identity it resolves owns
 * everything set up for it. That means the only folder under PlayerData, the editor auth token,
 * and the inventory and user tags of a player who has already played.
 */
using System.IO;
using System.Linq;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Identity;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class IdentityJobTests
    {
        [Fact]
        public void TheEditorIdentityFoundAtTheFirstLaunchIsFoundAgainWithTheNewUserSetUpUnderIt()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                string identity = app.Get<IdentityProvider>().GetIdentity();

                // GetDirectories returns full paths, and mapping them through Path.GetFileName
                // leaves bare folder names. The assert therefore demands exactly one folder, named
                // after the identity.
                Assert.Equal(new[] { identity }, Directory.GetDirectories(Application.persistentDataPath + "/PlayerData").Select(Path.GetFileName));
                Assert.Equal("EditorUseOnly:" + identity, app.Get<AuthTokenProvider>().GetCurrentAuthToken());
                Assert.Contains("Penelopea", app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Heroes.Keys);
                Assert.Equal(1000, app.Get<UserService>().GetTagValue(UserTag.EloPve));
                Assert.True(app.Get<UserService>().TagDefined(UserTag.Tutorial1Completed));
            }
        }
    }
}
