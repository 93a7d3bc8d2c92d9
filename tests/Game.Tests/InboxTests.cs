/*
 * Exercises the shop inbox: its seeded entries, taking items into the inventory, opening packs and
 * buying more. Entry Ids keep increasing and continue across starts, so the two-run test shares
 * one data directory between FirstRun and SecondRun. Rows, Button, Label, Tap and the other
 * helpers come from the static ShopPlay and Play imports, and row changes show only after an
 * engine step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Velnotia.Core;
using Velnotia.Dto;
using Velnotia.Shop;
using Velnotia.UI;
using Velnotia.UI.Shop.Pack;
using Xunit;
using static Game.Tests.ShopPlay;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class InboxTests
    {
        [Fact]
        public void FirstStartSeedsTheInboxTakeMovesEntriesLaterStartsLoadIt()
        {
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        public void FirstRun()
        {
            Example.Program.Start();
            var inbox = ShopController.I.InboxItems;
            // The first start seeds three entries with Ids 0 to 2, and the inbox tab badge shows
            // their count.
            Assert.Equal(new[] { 0, 1, 2 }, inbox.Select(i => i.Id));
            Assert.Equal("3", Label(Button(ShopCategory.Inbox)));
            var rows = Rows;
            // Rows follow inbox order: Log x10, then 3 of an item, then a pack; a pack row says
            // Open instead of Take.
            Assert.Equal(new[] { "10", "3", "1" }, rows.Select(r => Label(r, "_count")));
            Assert.Equal("Wood for crafting and fuel.", Label(rows[0], "_description"));
            Assert.Equal("Simple pack", Label(rows[2], "_description"));
            Assert.Equal(new[] { "Take", "Take", "Open" }, rows.Select(r => Label(r, "Label")));
            Assert.False(InboxEmpty.gameObject.activeSelf);

            // Taking the Log row moves 10 Logs into the pocket and, after a step, removes the row
            // and lowers the badge.
            Tap(rows[0]);
            EngineHost.Step(0.1f);
            Assert.Equal(2, Rows.Count);
            Assert.Equal("2", Label(Button(ShopCategory.Inbox)));
            Assert.Contains(InventoryUIController.I.PocketContainer.ItemHolders, h => h.HasItem && h.CurrentItem.Name == "Log" && h.CurrentItem.CurrentInStack == 10);

            // A new entry gets Id 3, one more than the highest so far, even though Id 0 is gone.
            ShopController.I.AddToInbox("Axe", 20, "");
            var axe = inbox.Last();
            Assert.Equal(3, axe.Id);
            Assert.Equal("3", Label(Button(ShopCategory.Inbox)));
            EngineHost.Step(0.1f);
            var row = Rows.Last();
            Tap(row);
            // Not all 20 Axes fit, so a take moves only some and leaves 10 to 19 in the entry, and
            // the row shows what is left.
            Assert.InRange(axe.ItemCount, 10, 19);
            Assert.Equal(axe.ItemCount + "", Label(row, "_count"));
            var left = axe.ItemCount;
            // With the inventory full, a second take moves nothing and plays the inventory-full
            // Show trigger once.
            Tap(row);
            Assert.Equal(left, axe.ItemCount);
            Assert.Equal(new[] { "Show" }, Triggers(Get<GameObject>(row, "_inventoryFull").transform));
        }

        public void SecondRun()
        {
            Example.Program.Start();
            // The taken Log entry stays gone and the Axe entry comes back; the next new Id is 4,
            // so numbering survives a restart.
            Assert.Equal(new[] { 1, 2, 3 }, ShopController.I.InboxItems.Select(i => i.Id));
            Assert.Equal(3, Rows.Count);
            ShopController.I.AddToInbox("Stone", 1, "");
            Assert.Equal(4, ShopController.I.InboxItems.Last().Id);
        }

        [Fact]
        public void TakingAPackOpensItAndBuyMoreGoesToTheStore()
        {
            if (Sandbox.Rerun()) return;
            Example.Program.Start();
            var pack = AppModel.GameState.PackConfig.GetPack("SimplePack");
            // Rare is made certain (chance 1) and extremely rare impossible (chance -1), so the
            // new entries begin with a common item and then the rare one.
            pack.RareChance = 1;
            pack.ExtremelyRareChance = -1;
            Tap(Rows[2]);
            EngineHost.Step(0.1f);
            var o = PackOpenerUIController.I;
            Assert.True(o.Root.activeSelf);
            Assert.Equal("Simple pack", Label(o, "_title"));
            // The label counts the packs still to open.
            Assert.Equal("1", Label(o));
            var common = Get<GameObject>(o, "_commonParent").GetComponentsInChildren<PackSlot>();
            var rare = Get<PackSlot>(o, "_rareSlot");

            Tap(o, "_openButton");
            // The opened items are added to the inbox after the three entries already there.
            var added = ShopController.I.InboxItems.Skip(3).ToList();
            Assert.InRange(added.Count, 2, 3);
            Assert.Contains(common, s => s.SimpleItemDto.ItemName == added[0].ItemName);
            Assert.Equal(rare.SimpleItemDto.ItemName, added[1].ItemName);
            // After 5 seconds the reveal has played: one common slot and the rare slot win,
            // extremely rare loses, the pack is used up, and only the buy button remains.
            EngineHost.Run(5f);
            Assert.Single(common, s => Triggers(s).Contains("Win"));
            Assert.Contains("Win", Triggers(rare));
            Assert.Contains("Lose", Triggers(Get<PackSlot>(o, "_extremelyRareSlot")));
            Assert.Equal(added.Count, Get<RewardItemsController>(o, "_rewardController").GetComponentsInChildren<PackSlot>().Length);
            Assert.Equal("0", Label(o));
            Assert.False(Get<Component>(o, "_openButton").gameObject.activeSelf);
            Assert.True(Get<Component>(o, "_buyButton").gameObject.activeSelf);
            Assert.DoesNotContain(ShopController.I.InboxItems, i => i.ItemName == "SimplePack");

            // Taking every row empties the inbox and shows the empty marker.
            foreach (var r in Rows)
                Tap(r);
            EngineHost.Step(0.1f);
            Assert.Empty(ShopController.I.InboxItems);
            Assert.Empty(Rows);
            Assert.True(InboxEmpty.gameObject.activeSelf);

            Tap(o, "_buyButton");
            // Without payment the purchase fails with a dialog; pressing Ok with Billing.Pays set
            // ends with a Best1 entry and one pack to open.
            Assert.StartsWith("Purchase failed: ", Dialog);
            Billing.Pays = true;
            // A pack with fewer common items than slots: the other slots keep the last pack's items.
            pack.CommonItems = new List<SimpleItemDto> { new SimpleItemDto { ItemName = "Bone", ItemCount = 1 } };
            Ok.onClick.Invoke();
            EngineHost.Step(0.1f);
            Assert.Equal("Best1", ShopController.I.InboxItems.Last().GameSku);
            Assert.Equal("1", Label(o));
            Assert.True(Get<Component>(o, "_openButton").gameObject.activeSelf);
            var count = ShopController.I.InboxItems.Count;
            // A fixed seed makes this open repeatable; the single Bone comes first among the new
            // entries.
            UnityEngine.Random.InitState(2);
            Tap(o, "_openButton");
            Assert.Equal("Bone", ShopController.I.InboxItems[count].ItemName);
        }

        [Fact]
        public void ClosingMidOpenStillUsesUpThatPack()
        {
            if (Sandbox.Rerun()) return;
            Example.Program.Start();
            Tap(Rows[2]);
            EngineHost.Step(0.1f);
            Tap(PackOpenerUIController.I, "_openButton");
            var added = ShopController.I.InboxItems.Skip(3).ToList();
            // Closing mid-open still grants the items and uses up the pack, so after the Log is
            // taken only WaterBottle and the added items remain.
            Close(PackOpenerUIController.I);
            Tap(Rows[0]);
            EngineHost.Run(5f);
            Assert.Equal(new[] { "WaterBottle" }.Concat(added.Select(i => i.ItemName)), ShopController.I.InboxItems.Select(i => i.ItemName));
        }

        [Fact]
        public void ATakeOnTheViewedInboxTabKeepsItsBadgeAtZero()
        {
            if (Sandbox.Rerun()) return;
            Example.Program.Start();
            // While the inbox tab is open a take keeps the badge at 0, but an entry added
            // afterwards still counts and shows the badge.
            Shop.Open(ShopCategory.Inbox);
            Tap(Rows[0]);
            Assert.Equal("0", Label(Button(ShopCategory.Inbox)));
            ShopController.I.AddToInbox("Stone", 1, "");
            Assert.Equal("1", Label(Button(ShopCategory.Inbox)));
            Assert.True(Button(ShopCategory.Inbox).BadgeController.gameObject.activeSelf);
        }

        /// <summary>
        /// The animator triggers recorded so far.
        /// </summary>
        static System.Collections.Generic.List<string> Triggers(Component c) => c.GetComponent<Animator>().Triggers;
    }
}
