using System;
using System.IO;
using System.Threading;
using Billing = system.Billing;
using ui.scene;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    /// <summary>Tests that run the game inside the test process (its state is static): one at a time.</summary>
    [CollectionDefinition("InProcessGame", DisableParallelization = true)]
    public class InProcessGame
    {
    }

    [Collection("InProcessGame")]
    public class PaymentTests
    {
        private static void Frames(int n)
        {
            for (var i = 0; i < n; i++)
            {
                Host.Frame();
                Thread.Sleep(4);
            }
        }

        [Fact]
        public void APaidStorePurchaseIsProcessedAndShowsTheGemsBought()
        {
            var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", Play.Server());
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
            try
            {
                // As the player starts the scene.
                Host.Reset();
                new GameObject("Main Camera").AddComponent<Camera>();
                EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
                new GameObject("Global").AddComponent<Global>();
                new GameObject("GameScene").AddComponent<GameScene>();
                Frames(300);
                Assert.Contains(Billing.Instance.StoreBillingItems, b => b.StoreId == "gems.100" && b.Available);

                StandardPurchasingModule.NextPurchaseSucceeds = true;
                Billing.Instance.Purchase("gems.100");
                Frames(100);

                // The server took the payment (100 + 120 gems) and the window shows the offer's multiplied amount.
                var dump = Host.Dump();
                Assert.Contains("\"T_WNS_LAWKA_PURCHASED\"", dump);
                Assert.Contains("\"120\"", dump);
                Assert.Contains("\"220\"", dump);
            }
            finally
            {
                Host.Reset();
                try { Directory.Delete(data, true); } catch (Exception) { }
            }
        }
    }
}
