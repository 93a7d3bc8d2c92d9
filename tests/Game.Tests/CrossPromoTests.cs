/*
 * Serves a cross-promotion descriptor and icon from a LocalServer and checks how the promo
 * controller shows, localizes and removes itself. The descriptor JSON sets colors, titles per
 * language and a promoted app, and the tests swap the app id to decide whether that app counts as
 * installed. After each outcome the controller is expected to be destroyed, which the tests check
 * with == null, Unity's test for a destroyed object.
 */
using Example;
using I2.Loc;
using UnityEngine;
using Velnotia.CrossPromo;
using Velnotia.Localization;
using Xunit;

namespace Game.Tests
{
    public class CrossPromoTests
    {
        /// <summary>
        /// Colors are hex strings, with or without a leading #: the 00FF00 frame comes out as
        /// Color.green and the #FF00FF play button as Color.magenta.
        /// </summary>
        const string Descriptor = @"{""CampaignId"":""c1"",""IsEnabled"":true,""LocalizationKey"":""PromoPlayKey"",
            ""FrameColor"":""00FF00"",""NewTextColor"":""00FFFF"",""PlayBtnColor"":""#FF00FF"",""PlayBtnTextColor"":""FFFFFF"",
            ""LocalizedTitle"":[{""Language"":""English"",""Text"":""Play now""},{""Language"":""Russian"",""Text"":""Играть""}],
            ""App"":{""Id"":""com.other.game"",""LocalizationKey"":""PromoAppKey"",""IconUrl"":""http://www.crosspromo.example/icon.png"",
            ""LocalizedTitle"":[{""Language"":""English"",""Text"":""Other game""}]}}";

        static LocalServer Server(string descriptor)
        {
            var server = new LocalServer("www.crosspromo.example");
            // The descriptor path ends in this app's identifier; Requests counts every hit on
            // either body.
            server.Bodies["/crossPromo/android/" + Application.identifier] = descriptor;
            server.Bodies["/icon.png"] = "icon";
            return server;
        }

        // An app that the device cannot launch is promoted with the downloaded icon; Play opens its store page
        // and removes the promo.
        [Fact]
        public void PromotesAnAppThatIsNotInstalled()
        {
            if (Sandbox.Rerun()) return;
            using (var server = Server(Descriptor))
            {
                var promo = Program.Start().CrossPromo;
                // Two requests: the descriptor, then the icon that becomes PromoImage's sprite.
                Assert.Equal(2, server.Requests);
                Assert.True(promo.PromoWindow.activeSelf);
                Assert.NotNull(promo.PromoImage.sprite);
                Assert.Equal(Color.green, promo.FrameImage.color);
                Assert.Equal(Color.magenta, promo.PlayBtn.image.color);
                Assert.Equal("Play now", promo.PlayBtnText.text);

                promo.PlayBtn.onClick.Invoke();
                EngineHost.Step();
                // Play opens the store page for the promoted id, and the controller is gone after
                // one step.
                Assert.Equal("market://details?id=com.other.game", Application.LastOpenedUrl);
                Assert.True(promo == null);
            }
        }

        // A network error removes the scene's controller; the next scene load's instance downloads the
        // descriptor, adds its terms and, the app being installed (this game itself), removes itself;
        // later instances download nothing.
        [Fact]
        public void DownloadsTheDescriptorOnceAndRetriesAfterAnError()
        {
            if (Sandbox.Rerun()) return;
            var scene = Program.Start();
            // No server runs at start, so the first download fails and the scene's controller is
            // already gone.
            Assert.True(scene.CrossPromo == null);

            // Promoting this game's own identifier makes the app count as installed.
            using (var server = Server(Descriptor.Replace("com.other.game", Application.identifier)))
            {
                var promo = GameScene.Add<CrossPromoController>(scene.Gui, "CrossPromo");
                EngineHost.Run(0.2f);
                // Only the descriptor is fetched; the installed app is not shown, so its icon is
                // never requested.
                Assert.Equal(1, server.Requests);
                Assert.True(promo == null);
                // Titles are registered under the descriptor's keys for each language. Russian has
                // only the play title, so the app key falls back to the key itself.
                Assert.Equal("Play now", Localizer.Localize("PromoPlayKey"));
                Assert.Equal("Other game", Localizer.Localize("PromoAppKey"));
                LocalizationManager.CurrentLanguage = "Russian";
                Assert.Equal("Играть", Localizer.Localize("PromoPlayKey"));
                Assert.Equal("PromoAppKey", Localizer.Localize("PromoAppKey"));

                GameScene.Add<CrossPromoController>(scene.Gui, "CrossPromo");
                EngineHost.Run(0.2f);
                // A third instance uses the descriptor already downloaded, so Requests stays at 1.
                Assert.Equal(1, server.Requests);
            }
        }
    }
}
