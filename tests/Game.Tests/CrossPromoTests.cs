using Example;
using I2.Loc;
using UnityEngine;
using Velnotia.CrossPromo;
using Velnotia.Localization;
using Xunit;
using static Example.GameScene;

namespace Game.Tests
{
    public class CrossPromoTests
    {
        const string Descriptor = @"{""CampaignId"":""c1"",""IsEnabled"":true,""LocalizationKey"":""PromoPlayKey"",
            ""LocalizedTitle"":[{""Language"":""English"",""Text"":""Play now""},{""Language"":""Russian"",""Text"":""Играть""}],
            ""App"":{""Id"":""com.other.game"",""LocalizationKey"":""PromoAppKey"",""IconUrl"":""http://www.crosspromo.example/icon.png"",
            ""LocalizedTitle"":[{""Language"":""English"",""Text"":""Other game""}]}}";

        static CrossPromoController AddPromo(GameScene scene)
        {
            var promo = Add<CrossPromoController>(scene.Gui, "CrossPromo");
            promo.PromoWindow = Child(promo.transform, "Window");
            return promo;
        }

        // A network error destroys the controller; a later one downloads the descriptor once,
        // adds its terms, and (the app counting as installed) removes itself.
        [Fact]
        public void DownloadsTheDescriptorOnceAndRetriesAfterAnError()
        {
            if (Sandbox.Rerun()) return;
            var scene = GameScene.Build();
            EngineHost.Run(0.2f);
            var failed = AddPromo(scene);
            EngineHost.Run(0.2f);
            Assert.True(failed == null);

            using (var server = new LocalServer("www.crosspromo.example"))
            {
                server.Bodies["/crossPromo/android/" + Application.identifier] = Descriptor;
                var promo = AddPromo(scene);
                EngineHost.Run(0.2f);
                Assert.Equal(1, server.Requests);
                Assert.True(promo == null);
                Assert.Equal("Play now", Localizer.Localize("PromoPlayKey"));
                Assert.Equal("Other game", Localizer.Localize("PromoAppKey"));
                LocalizationManager.CurrentLanguage = "Russian";
                Assert.Equal("Играть", Localizer.Localize("PromoPlayKey"));
                Assert.Equal("PromoAppKey", Localizer.Localize("PromoAppKey"));

                AddPromo(scene);
                EngineHost.Run(0.2f);
                Assert.Equal(1, server.Requests);
            }
        }
    }
}
