/*
 * Unit tests for PlayMaker actions that wrap the PlayFab client economy calls: currency, catalog
 * and store lookups, purchases and orders, coupons, inventory, consuming items, opening
 * containers, app-store receipts and trades. Each test fills the shared Title state through Stock
 * (currencies, a five-item catalog, a sale store, and a signed-in player), runs actions with Run,
 * and then checks their output fields or the player's balances and inventory. Several tests chain
 * actions, passing one action's FsmArray or stored wrapper object into the next as input. Failures
 * are checked with AssertFailed and the PlayFab error code expected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using PlayFab;
using PlayFab.ClientModels;
using Xunit;

namespace PVUE.Tests
{
    /// <summary>
    /// Run, SignIn, Title and AssertFailed come from ActionTest. Run takes a lambda that sets the
    /// action's inputs and returns the action so the test can read its outputs and its Finished
    /// flag.
    /// </summary>
    public class EconomyTests : ActionTest
    {
        /// <summary>
        /// Builds a List&lt;string&gt; from its arguments, so catalog tags, bundle contents and
        /// coupons can be written inline.
        /// </summary>
        static List<string> L(params string[] values) { return new List<string>(values); }

        /// <summary>
        /// Builds a price map with a single entry, such as GO at 30, in the shape that PlayFab
        /// catalog and store items use.
        /// </summary>
        static Dictionary<string, uint> Price(string currency, uint amount) { return new Dictionary<string, uint> { { currency, amount } }; }

        /// <summary>Fills the catalog and the store as the title's owner would, and signs a player in.</summary>
        string Stock()
        {
            // Every player starts with 100 GO. The balance arithmetic in later tests depends on
            // this: 100 + 25 = 125, 100 − 20 − 50 = 30, and 100 − 5 = 95.
            Title.Currencies["GO"] = 100;
            // Tests address these entries by position, so the order matters: 0 is sword, 1 is
            // potion, 2 is starter, 3 is chest and 4 is key. Reordering or inserting an entry
            // changes which item each index lookup returns.
            Title.Catalogs["Main"] = new List<CatalogItem>
            {
                new CatalogItem { ItemId = "sword", ItemClass = "weapon", DisplayName = "Sword", Description = "Sharp", CatalogVersion = "Main", ItemImageUrl = "https://img.invalid/sword.png", Tags = L("melee"), IsTradable = true, IsStackable = false, CanBecomeCharacter = false, VirtualCurrencyPrices = Price("GO", 30), RealCurrencyPrices = Price("RM", 99) },
                new CatalogItem { ItemId = "potion", Consumable = new CatalogItemConsumableInfo { UsageCount = 3, UsagePeriod = 3600, UsagePeriodGroup = "potions" }, VirtualCurrencyPrices = Price("GO", 5) },
                new CatalogItem { ItemId = "starter", Bundle = new CatalogItemBundleInfo { BundledItems = L("sword", "potion"), BundledResultTables = L("loot"), BundledVirtualCurrencies = Price("GE", 10) }, VirtualCurrencyPrices = Price("GO", 50) },
                new CatalogItem { ItemId = "chest", Container = new CatalogItemContainerInfo { KeyItemId = "key", ItemContents = L("potion"), ResultTableContents = L("loot"), VirtualCurrencyContents = Price("GO", 7) }, VirtualCurrencyPrices = Price("GO", 10) },
                new CatalogItem { ItemId = "key", VirtualCurrencyPrices = Price("GO", 1) }
            };
            // The sale store undercuts the catalog. The sword costs 20 GO and 49 RM here, against
            // 30 GO and 99 RM in the catalog. The key has only a real-money price and the potion
            // only a virtual one, so each item tests a different case of missing prices.
            Title.Stores["sale"] = new List<StoreItem> { new StoreItem { ItemId = "sword", VirtualCurrencyPrices = Price("GO", 20), RealCurrencyPrices = Price("RM", 49) }, new StoreItem { ItemId = "key", RealCurrencyPrices = Price("RM", 5) }, new StoreItem { ItemId = "potion", VirtualCurrencyPrices = Price("GO", 4) } };
            // Returns ann's player id. The currency test checks that the add and subtract actions
            // report the same id.
            return SignIn("ann");
        }

        /// <summary>
        /// Always pays in GO. With storeId null the price is checked against the catalog, so
        /// Buy("sword", 20) without "sale" gets WrongPrice because the catalog price is 30.
        /// </summary>
        static PVUEActionsClientPurchaseItem Buy(string itemId, int price, string storeId = null)
        {
            return Run<PVUEActionsClientPurchaseItem>(a => { a.itemID.Value = itemId; a.virtualCurrency.Value = "GO"; a.price.Value = price; a.storeID.Value = storeId; });
        }

        /// <summary>
        /// Unwraps an element of an action's items array. The element must be a
        /// WeltaLin.ClientModels.ItemInstance, or the cast throws InvalidCastException.
        /// </summary>
        static ItemInstance Instance(object wrapper) { return ((WeltaLin.ClientModels.ItemInstance)wrapper).itemInstance; }

        [Fact]
        public void CurrencyIsAddedAndSubtractedButNeverBelowZero()
        {
            string ann = Stock();

            // Starting from 100, adding 25 gives a change of +25 and a balance of 125. Subtracting
            // 5 then gives a change of −5 and a balance of 120.
            var added = Run<PVUEActionsClientAddUserVirtualCurrency>(a => { a.virtualCurrency.Value = "GO"; a.amount.Value = 25; });
            var taken = Run<PVUEActionsClientSubtractUserVirtualCurrency>(a => { a.virtualCurrency.Value = "GO"; a.amount.Value = 5; });

            Assert.Equal(new object[] { ann, "GO", 25, 125 }, new object[] { added.playfabID.Value, added.virtualCurrencyResponse.Value, added.balanceChange.Value, added.balance.Value });
            Assert.Equal(new object[] { ann, "GO", -5, 120 }, new object[] { taken.playfabID.Value, taken.virtualCurrencyModified.Value, taken.balanceChange.Value, taken.balance.Value });
            // 121 is one more than the 120 left, so the subtraction is refused with
            // InsufficientFunds instead of taking the balance below zero.
            AssertFailed(Run<PVUEActionsClientSubtractUserVirtualCurrency>(a => { a.virtualCurrency.Value = "GO"; a.amount.Value = 121; }), PlayFabErrorCode.InsufficientFunds);
        }

        [Fact]
        public void CatalogItemsUnpackByIndex()
        {
            Stock();
            // The catalog FsmArray from GetCatalogItems is the input for every index action below,
            // and its indexes follow the order of the list in Stock.
            FsmArray catalog = Run<PVUEActionsClientGetCatalogItems>(a => a.catalogVersion.Value = "Main").catalog;

            var properties = Run<PVUEActionsClientGetPropertiesFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 0; });
            var displayed = Run<PVUEActionsClientGetDisplayedFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 0; });
            var prices = Run<PVUEActionsClientGetPricesFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 0; });
            var consumable = Run<PVUEActionsClientGetConsumableFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 1; });
            // The sword has no Consumable info, so the same action reports "Durable" for it. The
            // potion at index 1 is reported as "Consumable", with its usage period of 3600
            // returned as a float.
            var durable = Run<PVUEActionsClientGetConsumableFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 0; });
            var bundle = Run<PVUEActionsClientGetBundlesFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 2; });
            var container = Run<PVUEActionsClientGetContainersFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 3; });

            Assert.Equal(5, catalog.Values.Length);
            Assert.Equal(new object[] { "sword", "weapon", "Main", "https://img.invalid/sword.png", true }, new object[] { properties.itemID.Value, properties.itemClass.Value, properties.catalogVersion.Value, properties.itemUrl.Value, properties.isTradable.Value });
            Assert.Equal(new[] { "melee" }, properties.tags.Values);
            Assert.Equal(new[] { "Sword", "Sharp" }, new[] { displayed.displayName.Value, displayed.description.Value });
            Assert.Equal(new object[] { "GO" }, prices.VirtualCurrency_Currencies.Values);
            Assert.Equal(new object[] { 30 }, prices.VirtualCurrency_Amounts.Values);
            Assert.Equal(new object[] { 99 }, prices.RealCurrency_Amounts.Values);
            Assert.Equal(new object[] { "Consumable", 3, 3600f, "potions" }, new object[] { consumable.isConsumableOrDurable.Value, consumable.usageCount.Value, consumable.usagePeriod.Value, consumable.usagePeriodGroup.Value });
            Assert.Equal("Durable", durable.isConsumableOrDurable.Value);
            Assert.Equal(new[] { "sword", "potion" }, bundle.bundleItems.Values);
            Assert.Equal(new[] { "loot" }, bundle.bundleResultsTable.Values);
            Assert.Equal(new object[] { 10 }, bundle.BundleVirtualCurrency_Values.Values);
            Assert.Equal("key", container.keyItemId.Value);
            Assert.Equal(new[] { "potion" }, container.itemContents.Values);
            Assert.Equal(new object[] { 7 }, container.VirtualCurrencyContents_Values.Values);
            // Each unpacking action must finish, not just fill in its outputs.
            Assert.True(new FsmStateAction[] { properties, displayed, prices, consumable, bundle, container }.All(a => a.Finished));
        }

        [Fact]
        public void MissingCatalogPartsUnpackAsEmptyArrays()
        {
            Stock();
            // Appended after the five Stock items, gift lands at index 5 and purse at index 6.
            // Gift has a bundle but no prices, tags, result tables or bundled currencies.
            Title.Catalogs["Main"].Add(new CatalogItem { ItemId = "gift", Bundle = new CatalogItemBundleInfo { BundledItems = L("potion") } });
            // Purse is a container with only currency contents: no key, no items and no result
            // tables.
            Title.Catalogs["Main"].Add(new CatalogItem { ItemId = "purse", Container = new CatalogItemContainerInfo { VirtualCurrencyContents = Price("GO", 3) } });
            FsmArray catalog = Run<PVUEActionsClientGetCatalogItems>(a => a.catalogVersion.Value = "Main").catalog;

            var sword = Run<PVUEActionsClientGetPricesFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 0; });
            // Gift is given the same RealCurrency_Amounts array that the sword lookup just filled
            // with 99. The empty-array assertion below therefore checks that an item with no
            // prices clears an output array it is given, rather than leaving the earlier values in
            // it.
            var gift = Run<PVUEActionsClientGetPricesFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 5; a.RealCurrency_Amounts = sword.RealCurrency_Amounts; });
            var tags = Run<PVUEActionsClientGetPropertiesFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 5; });
            var bundle = Run<PVUEActionsClientGetBundlesFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 5; });
            var container = Run<PVUEActionsClientGetContainersFromCatalogItemsIndex>(a => { a.catalog = catalog; a.index.Value = 6; });

            Assert.True(new FsmStateAction[] { gift, tags, bundle, container }.All(a => a.Finished));
            Assert.Empty(gift.VirtualCurrency_Amounts.Values);
            Assert.Empty(gift.RealCurrency_Amounts.Values);
            Assert.Empty(tags.tags.Values);
            Assert.Equal(new[] { "potion" }, bundle.bundleItems.Values);
            Assert.Empty(bundle.BundleVirtualCurrency_Values.Values);
            // Purse lists no item contents, so itemContents is empty while its 3 GO still come
            // through.
            Assert.Empty(container.itemContents.Values);
            Assert.Equal(new object[] { 3 }, container.VirtualCurrencyContents_Values.Values);
        }

        [Fact]
        public void StoreItemsComeWithTheirStorePrices()
        {
            Stock();
            // The store array lists the sale store's items in the order they were added: 0 is
            // sword, 1 is key and 2 is potion.
            FsmArray store = Run<PVUEActionsClientGetStoreItems>(a => a.storeID.Value = "sale").store;

            var fromIndex = Run<PVUEActionsClientGetStoreItemPropertiesFromIndex>(a => { a.store = store; a.index.Value = 0; });
            // GetStoreItemProperties reads the same store item through the wrapper that the index
            // action stores in storeTheStoreItem.
            var properties = Run<PVUEActionsClientGetStoreItemProperties>(a => a.store = fromIndex.storeTheStoreItem);
            // The sword's real-money prices (49) are read here, before the potion lookup reuses
            // the same RealCurrencyPrices_Values array as its output.
            object[] swordRealPrices = fromIndex.RealCurrencyPrices_Values.Values;
            var key = Run<PVUEActionsClientGetStoreItemPropertiesFromIndex>(a => { a.store = store; a.index.Value = 1; });
            // The potion has no real-money price, so the array it is given, which held the sword's
            // 49, is expected to come back empty.
            var potion = Run<PVUEActionsClientGetStoreItemPropertiesFromIndex>(a => { a.store = store; a.index.Value = 2; a.RealCurrencyPrices_Values = fromIndex.RealCurrencyPrices_Values; });
            // The same check as for the potion lookup, for the non-index action: the shared array
            // must be emptied for an item with no real-money price.
            var potionProperties = Run<PVUEActionsClientGetStoreItemProperties>(a => { a.store = potion.storeTheStoreItem; a.RealCurrencyPrices_Values = properties.RealCurrencyPrices_Values; });

            Assert.Equal("sword", fromIndex.itemID.Value);
            // The store price of 20 is reported, not the catalog price of 30.
            Assert.Equal(new object[] { 20 }, fromIndex.VirtualCurrencyPrices_Values.Values);
            Assert.Equal(new object[] { 49 }, swordRealPrices);
            Assert.Equal(new[] { "GO" }, properties.VirtualCurrencyPrices_Keys.Values);
            Assert.True(new FsmStateAction[] { fromIndex, properties, key, potion, potionProperties }.All(a => a.Finished));
            Assert.Empty(key.VirtualCurrencyPrices_Values.Values);
            Assert.Equal(new object[] { 5 }, key.RealCurrencyPrices_Values.Values);
            Assert.Empty(potion.RealCurrencyPrices_Values.Values);
            Assert.Empty(potionProperties.RealCurrencyPrices_Values.Values);
            // An unknown store id is refused with StoreNotFound.
            AssertFailed(Run<PVUEActionsClientGetStoreItems>(a => a.storeID.Value = "none"), PlayFabErrorCode.StoreNotFound);
        }

        [Fact]
        public void PurchaseItemPaysThePriceAndGrantsTheItem()
        {
            string ann = Stock();

            // Buying from "sale" at its price of 20 leaves 80 GO and records 20 as the instance's
            // UnitPrice.
            var sword = Buy("sword", 20, "sale");
            // With no store, the starter bundle is paid at its catalog price of 50. That leaves 30
            // GO and grants the bundle itself, its sword and potion, and 10 GE.
            var bundle = Buy("starter", 50);

            Assert.True(sword.Finished);
            Assert.Equal("sword", Instance(sword.items.Values[0]).ItemId);
            Assert.Equal(20u, Instance(sword.items.Values[0]).UnitPrice);
            // The bundle instance comes first, followed by its bundled items in catalog order.
            // Each bundled instance records the bundle's instance id as its BundleParent.
            Assert.Equal(new[] { "starter", "sword", "potion" }, bundle.items.Values.Select(i => Instance(i).ItemId));
            Assert.Equal(Instance(bundle.items.Values[0]).ItemInstanceId, Instance(bundle.items.Values[1]).BundleParent);
            Assert.Equal(30, Title.Players[ann].VirtualCurrency["GO"]);
            Assert.Equal(10, Title.Players[ann].VirtualCurrency["GE"]);
            // The inventory holds 4 items: the bought sword, the starter bundle, and the bundle's
            // sword and potion.
            Assert.Equal(4, Title.Players[ann].Inventory.Count);
        }

        [Fact]
        public void PurchaseItemRefusesAWrongPriceOrTooLittleCurrency()
        {
            Stock();

            // Without the store the sword costs 30 in the catalog, so offering 20 is a WrongPrice.
            AssertFailed(Buy("sword", 20), PlayFabErrorCode.WrongPrice);
            // The sword is priced only in GO, so paying in GE is refused as WrongVirtualCurrency
            // even though 30 is the right amount.
            AssertFailed(Run<PVUEActionsClientPurchaseItem>(a => { a.itemID.Value = "sword"; a.virtualCurrency.Value = "GE"; a.price.Value = 30; }), PlayFabErrorCode.WrongVirtualCurrency);
            AssertFailed(Buy("ghost", 1), PlayFabErrorCode.ItemNotFound);
            Buy("starter", 50);
            Buy("starter", 50);
            // Each starter costs 50, so two of them take the balance from 100 to 0, and the third
            // purchase fails with InsufficientFunds.
            AssertFailed(Buy("starter", 50), PlayFabErrorCode.InsufficientFunds);
        }

        /// <summary>
        /// Opens an order against the Main catalog for 1 sword and 2 potions, a total of 30 + 2 × 5
        /// = 40 GO. The four request arrays are parallel, with one slot per item. Each item gets an
        /// empty upgrade-from list.
        /// </summary>
        PVUEActionsClientStartPurchase StartOrder()
        {
            var requests = Run<PVUEActionsClientSetItemsPurchaseRequestProperties>(a =>
            {
                // PlayMaker converts strings and ints to FsmString and FsmInt implicitly, which is
                // why plain literals can fill these arrays.
                a.itemIDs = new FsmString[] { "sword", "potion" };
                a.quantities = new FsmInt[] { 1, 2 };
                a.annotations = new FsmString[] { "gift", "" };
                a.upgradeFromItems = new[] { new PVUEActionsClientSetItemsPurchaseRequestProperties.UpgradeFromItems { upgradeFromItems = new FsmArray { Values = new string[0] } }, new PVUEActionsClientSetItemsPurchaseRequestProperties.UpgradeFromItems { upgradeFromItems = new FsmArray { Values = new string[0] } } };
            });
            return Run<PVUEActionsClientStartPurchase>(a => { a.catalogVersion.Value = "Main"; a.items = requests.items; });
        }

        [Fact]
        public void AnOrderIsStartedPaidInVirtualCurrencyConfirmedAndLookedUp()
        {
            string ann = Stock();
            var start = StartOrder();
            // Cart index 1 is the potion, which is listed at its unit price of 5 even though 2
            // were ordered.
            var cart = Run<PVUEActionsClientGetCartItemPropertiesFromIndex>(a => { a.contents = start.contents; a.index.Value = 1; });
            var cartItem = Run<PVUEActionsClientGetCartItemProperties>(a => a.cartItem = cart.storeCartItem);
            var option = Run<PVUEActionsClientGetPaymentOptionPropertiesFromIndex>(a => { a.paymentOption = start.paymentOptions; a.index.Value = 0; });
            var optionProperties = Run<PVUEActionsClientGetPaymentOptionProperties>(a => a.paymentOption = option.storePaymentOption);

            // The provider and currency are taken from the first payment option (GO with the title
            // provider, at 40), so the payment matches what the order offered.
            var pay = Run<PVUEActionsClientPayForPurchase>(a => { a.orderID = start.orderID; a.providerName.Value = optionProperties.providerName.Value; a.currency = option.currency; });
            var confirm = Run<PVUEActionsClientConfirmPurchase>(a => a.orderID = start.orderID);
            var purchase = Run<PVUEActionsClientGetPurchase>(a => a.orderID = start.orderID);

            Assert.False(String.IsNullOrEmpty(start.orderID.Value));
            // The balances returned when the order starts are taken before payment, so they still
            // show 100.
            Assert.Equal(new[] { "GO" }, start.VirtualCurrencyBalances_Keys.Values);
            Assert.Equal(new object[] { 100 }, start.VirtualCurrencyBalances_Values.Values);
            Assert.Equal(new object[] { "potion", 5 }, new object[] { cart.itemID.Value, cart.VirtualCurrencyPrices_Values.Values[0] });
            Assert.Equal("potion", cartItem.itemID.Value);
            Assert.Equal(new object[] { "GO", PlayFabTitle.TitleProvider, 40 }, new object[] { option.currency.Value, option.providerName.Value, option.price.Value });
            Assert.Equal(40, optionProperties.price.Value);
            Assert.Equal(new object[] { "Paid", "GO", 40 }, new object[] { pay.status.Value, pay.purchaseCurrency.Value, pay.purchasePrice.Value });
            // After paying 40 the balance is 100 − 40 = 60.
            Assert.Equal(new object[] { 60 }, pay.VirtualCurrency_Values.Values);
            Assert.Equal(new object[] { "GO", 40 }, new[] { pay.VCAmount_Keys.Values[0], pay.VCAmount_Values.Values[0] });
            // Confirming grants one instance per unit ordered, so the quantity of 2 yields two
            // potions and the inventory reaches 3.
            Assert.Equal(new[] { "sword", "potion", "potion" }, confirm.items.Values.Select(i => Instance(i).ItemId));
            Assert.Equal(start.orderID.Value, confirm.orderIDResponse.Value);
            Assert.Equal(new[] { start.orderID.Value, PlayFabTitle.TitleProvider, "Confirmed" }, new[] { purchase.orderIDResponse.Value, purchase.paymentProvider.Value, purchase.transactionStatus.Value });
            // GetPurchase reports the same purchase date as the confirmation, and the status
            // "Confirmed".
            Assert.Equal(confirm.purchaseDate.Value, purchase.purchaseDate.Value);
            Assert.Equal(3, Title.Players[ann].Inventory.Count);
        }

        [Fact]
        public void ACartItemWithoutPricesOrGrantsUnpacksToEmptyArrays()
        {
            // The cart item wrapper is created directly as a ScriptableObject, so this test needs
            // no Stock and no order.
            var free = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.CartItem>();
            free.cartItem = new CartItem { ItemId = "gift" };

            var fromIndex = Run<PVUEActionsClientGetCartItemPropertiesFromIndex>(a => { a.contents.Values = new object[] { free }; a.index.Value = 0; });
            var properties = Run<PVUEActionsClientGetCartItemProperties>(a => a.cartItem = fromIndex.storeCartItem);

            Assert.True(fromIndex.Finished && properties.Finished);
            Assert.Equal("gift", properties.itemID.Value);
            // An item with no prices and no granted currency must give empty arrays for all three
            // outputs, rather than leaving them unset.
            Assert.Empty(fromIndex.VirtualCurrencyPrices_Values.Values.Concat(fromIndex.RealCurrencyPrices_Values.Values).Concat(fromIndex.VCAmounts_Values.Values));
            Assert.Empty(properties.VirtualCurrencyPrices_Values.Values.Concat(properties.RealCurrencyPrices_Values.Values).Concat(properties.VCAmounts_Values.Values));
        }

        [Fact]
        public void ARealMoneyOrderStaysUnpaidUnlessTheTestMarksItPaid()
        {
            Stock();
            // The order goes through the sale store, so the sword's real-money price there is 49.
            var start = Run<PVUEActionsClientStartPurchase>(a => { a.storeID.Value = "sale"; a.items.Values = new[] { Request("sword") }; });

            // A real-money payment leaves the order in "Init", reports the price of 49, and moves
            // no virtual currency.
            var unpaid = Run<PVUEActionsClientPayForPurchase>(a => { a.orderID = start.orderID; a.providerName.Value = PlayFabTitle.RealMoneyProvider; a.currency.Value = "RM"; });
            // Confirming an order that is still in "Init" is refused with
            // InvalidPurchaseTransactionStatus.
            var refused = Run<PVUEActionsClientConfirmPurchase>(a => a.orderID = start.orderID);
            var other = Run<PVUEActionsClientStartPurchase>(a => { a.storeID.Value = "sale"; a.items.Values = new object[] { Request("sword") }; });
            // Adding the order id to Title.PaidOrders before paying is what lets this second order
            // reach "Paid" and then be confirmed.
            Title.PaidOrders.Add(other.orderID.Value);
            var paid = Run<PVUEActionsClientPayForPurchase>(a => { a.orderID = other.orderID; a.providerName.Value = PlayFabTitle.RealMoneyProvider; a.currency.Value = "RM"; });

            Assert.Equal(new object[] { "Init", 49 }, new object[] { unpaid.status.Value, unpaid.purchasePrice.Value });
            Assert.Empty(unpaid.VCAmount_Keys.Values);
            AssertFailed(refused, PlayFabErrorCode.InvalidPurchaseTransactionStatus);
            Assert.Equal("Paid", paid.status.Value);
            Assert.True(Run<PVUEActionsClientConfirmPurchase>(a => a.orderID = other.orderID).Finished);
        }

        /// <summary>
        /// Builds a purchase request wrapper for a single unit with an empty upgrade list, in the
        /// form StartPurchase reads from its items array.
        /// </summary>
        static WeltaLin.ClientModels.ItemPurchaseRequest Request(string itemId)
        {
            var request = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemPurchaseRequest>();
            request.itemPurchaseRequest = new ItemPurchaseRequest { ItemId = itemId, Quantity = 1, UpgradeFromItems = new List<string>() };
            return request;
        }

        [Fact]
        public void ACouponGrantsItsItemsOnce()
        {
            Stock();
            // A coupon maps to a list of catalog item ids, which are granted in the order listed.
            Title.Coupons["WELCOME"] = L("sword", "key");

            var redeemed = Run<PVUEActionsClientRedeemCoupon>(a => a.couponCode.Value = "WELCOME");

            Assert.Equal(new[] { "sword", "key" }, redeemed.grantedItems.Values.Select(i => Instance(i).ItemId));
            // Redeeming the same code again is refused with CouponAlreadyRedeemed. A code that was
            // never set up gets CouponCodeNotFound.
            AssertFailed(Run<PVUEActionsClientRedeemCoupon>(a => a.couponCode.Value = "WELCOME"), PlayFabErrorCode.CouponAlreadyRedeemed);
            AssertFailed(Run<PVUEActionsClientRedeemCoupon>(a => a.couponCode.Value = "NOPE"), PlayFabErrorCode.CouponCodeNotFound);
        }

        [Fact]
        public void InventoryItemsBalancesAndRechargeTimesUnpack()
        {
            // EN recharges at 24 a day, which is one unit every 86400 / 24 = 3600 seconds, up to a
            // maximum of 5. That is why the seconds to the next recharge must fall between 1 and
            // 3600.
            Title.Recharges["EN"] = new CurrencyRecharge { RechargeMax = 5, RechargeRatePerDay = 24 };
            Stock();
            // Buying the potion at 5 leaves 95 GO, and the potion starts with the 3 uses set in
            // its catalog entry.
            Buy("potion", 5);
            Run<PVUEActionsClientAddUserVirtualCurrency>(a => { a.virtualCurrency.Value = "EN"; a.amount.Value = 1; });

            var inventory = Run<PVUEActionsClientGetUserInventory>();
            var item = Run<PVUEActionsClientGetItemInstancePropertiesFromIndex>(a => { a.itemInstance = inventory.inventory; a.index.Value = 0; });
            var itemProperties = Run<PVUEActionsClientGetItemInstanceProperties>(a => a.itemInstance = item.storeItemInstance);
            var recharge = Run<PVUEActionsClientGetVirtualCurrencyRechargeTimePropertiesFromIndex>(a => { a.VirtualCurrencyRechargeTime = inventory.VirtualCurrencyRecharge_Values; a.index.Value = 0; });
            var rechargeProperties = Run<PVUEActionsClientGetVirtualCurrencyRechargeTimeProperties>(a => a.VirtualCurrencyRechargeTime = recharge.storeVirtualCurrentTime);

            // Currencies are listed in the order the player got them: GO from the start, then EN
            // from the add.
            Assert.Equal(new[] { "GO", "EN" }, inventory.VirtualCurrency_Keys.Values);
            Assert.Equal(new object[] { 95, 1 }, inventory.VirtualCurrency_Values.Values);
            // usesIncrementedBy is 3 because buying the potion added all three of its catalog uses
            // at once.
            Assert.Equal(new object[] { "potion", 3, 3, "GO", 5, "Main" }, new object[] { item.itemID.Value, item.remainingUses.Value, item.usesIncrementedBy.Value, item.unitCurrency.Value, item.unitPrice.Value, item.catalogVersion.Value });
            Assert.Equal(Title.CurrentPlayer.Inventory[0].ItemInstanceId, itemProperties.itemInstanceID.Value);
            Assert.Equal(Title.CurrentPlayer.Inventory[0].Expiration.ToString(), itemProperties.expirationDate.Value);
            // Only EN has a recharge, so GO has no entry in the recharge arrays.
            Assert.Equal(new[] { "EN" }, inventory.VirtualCurrencyRecharge_Keys.Values);
            Assert.Equal(5, recharge.rechargeMax.Value);
            Assert.InRange(recharge.secondsToReCharge.Value, 1, 3600);
            Assert.Equal(recharge.rechargeTime.Value, rechargeProperties.rechargeTime.Value);
            Assert.True(item.Finished && itemProperties.Finished && recharge.Finished && rechargeProperties.Finished);
        }

        [Fact]
        public void ConsumingUsesUpAnItemUntilItLeavesTheInventory()
        {
            Stock();
            string potion = Instance(Buy("potion", 5).items.Values[0]).ItemInstanceId;

            // One use out of 3 leaves 2. itemID reports the instance id, not the catalog id.
            var once = Run<PVUEActionsClientConsumeItem>(a => { a.itemInstanceID.Value = potion; a.consumeCount.Value = 1; });
            // Asking for 3 uses when only 2 remain is refused with NoRemainingUses. The 2 uses are
            // still left, since the next step consumes exactly those.
            AssertFailed(Run<PVUEActionsClientConsumeItem>(a => { a.itemInstanceID.Value = potion; a.consumeCount.Value = 3; }), PlayFabErrorCode.NoRemainingUses);
            var rest = Run<PVUEActionsClientConsumeItem>(a => { a.itemInstanceID.Value = potion; a.consumeCount.Value = 2; });

            Assert.Equal(new object[] { potion, 2 }, new object[] { once.itemID.Value, once.remainingUses.Value });
            Assert.Equal(0, rest.remainingUses.Value);
            // When the uses reach 0, the item is removed from the inventory.
            Assert.Empty(Title.CurrentPlayer.Inventory);
        }

        [Fact]
        public void AContainerOpensWithItsKey()
        {
            Stock();
            // The chest costs 10, leaving 90 GO.
            string chest = Instance(Buy("chest", 10).items.Values[0]).ItemInstanceId;
            // Without a key in the inventory, unlocking by the catalog id "chest" fails with
            // NoKeyInInventory.
            AssertFailed(Run<PVUEActionsClientUnlockContainerItem>(a => a.containerItemID.Value = "chest"), PlayFabErrorCode.NoKeyInInventory);
            string key = Instance(Buy("key", 1).items.Values[0]).ItemInstanceId;

            var opened = Run<PVUEActionsClientUnlockContainerItem>(a => a.containerItemID.Value = "chest");

            Assert.Equal(new[] { chest, key }, new[] { opened.unlockedItemInstanceID.Value, opened.unlockedWithItemInstanceID.Value });
            Assert.Equal(new[] { "potion" }, opened.grantedItems.Values.Select(i => Instance(i).ItemId));
            Assert.Equal(new[] { "GO" }, opened.VirtualCurrency_Keys.Values);
            Assert.Equal(new object[] { 7 }, opened.VirtualCurrency_Values.Values);
            // The key costs 1 and the chest gives 7, so the balance is 90 − 1 + 7 = 96.
            Assert.Equal(96, Title.CurrentPlayer.VirtualCurrency["GO"]);
            // Both the chest and its key are used up, which leaves only the potion from the chest.
            Assert.Equal(new[] { "potion" }, Title.CurrentPlayer.Inventory.Select(i => i.ItemId));
        }

        [Fact]
        public void AContainerInstanceOpensWithTheGivenKeyInstance()
        {
            Stock();
            string chest = Instance(Buy("chest", 10).items.Values[0]).ItemInstanceId;
            Buy("key", 1);
            // Two keys are bought so the test can check that the key instance named here, the
            // second one, is the one used up.
            string key = Instance(Buy("key", 1).items.Values[0]).ItemInstanceId;

            var opened = Run<PVUEActionsClientUnlockContainerInstance>(a => { a.containerItemInstanceID.Value = chest; a.keyItemInstanceID.Value = key; });

            Assert.Equal(new[] { chest, key }, new[] { opened.unlockedItemInstanceID.Value, opened.unlockedWithItemInstanceID.Value });
            Assert.Equal(new object[] { 7 }, opened.VirtualCurrency_Values.Values);
            // The first key is left untouched, and the potion from the chest follows it in the
            // inventory.
            Assert.Equal(new[] { "key", "potion" }, Title.CurrentPlayer.Inventory.Select(i => i.ItemId));
            // A second attempt to unlock the same chest instance, with no key instance given, is
            // refused with ItemNotFound.
            AssertFailed(Run<PVUEActionsClientUnlockContainerInstance>(a => a.containerItemInstanceID.Value = chest), PlayFabErrorCode.ItemNotFound);
        }

        [Fact]
        public void AppStoreReceiptsAreRefusedUnlessMarkedValid()
        {
            Stock();
            // Each entry runs a different store's validation on a receipt string, so one loop can
            // check all four against the same rule.
            Func<string, FsmStateAction>[] validations =
            {
                receipt => Run<PVUEActionsClientValidateAmazonIAPReceipt>(a => { a.receiptID.Value = receipt; a.currencyCode.Value = "USD"; a.purchasePrice.Value = 99; }),
                receipt => Run<PVUEActionsClientValidateGooglePlayPurchase>(a => { a.receiptJson.Value = receipt; a.signature.Value = "sig"; a.purchasePrice.Value = 99; }),
                receipt => Run<PVUEActionsClientValidateIOSReceipt>(a => { a.receiptData.Value = receipt; a.purchasePrice.Value = 99; }),
                receipt => Run<PVUEActionsClientRestoreIOSPurchases>(a => a.receiptData.Value = receipt)
            };
            // Only receipts listed in Title.ValidReceipts pass. The same "valid-receipt" is
            // accepted by each of the four validations.
            Title.ValidReceipts.Add("valid-receipt");

            foreach (var validate in validations)
            {
                AssertFailed(validate("some-receipt"), PlayFabErrorCode.InvalidReceipt);
                Assert.True(validate("valid-receipt").Finished);
            }
        }

        [Fact]
        public void ATradeSwapsItemsWhenAcceptedAndGivesThemBackWhenCancelled()
        {
            Stock();
            // Bob signs in first and buys a key from his own 100 GO, so the key is his to offer
            // later.
            string bob = SignIn("bob");
            string key = Instance(Buy("key", 1).items.Values[0]).ItemInstanceId;
            string ann = SignIn("ann");
            // Back as ann, the sword is bought at its catalog price of 30 and the potion at 5.
            string sword = Instance(Buy("sword", 30).items.Values[0]).ItemInstanceId;
            string potion = Instance(Buy("potion", 5).items.Values[0]).ItemInstanceId;

            var open = Run<PVUEActionsClientOpenTrade>(a => { a.offeredInventoryInstanceIds.Values = new object[] { sword }; a.requestedCatalogItemIds.Values = new object[] { "key" }; });
            // A second trade offers the potion for a sword. It is cancelled, which returns the
            // potion to ann.
            var cancelled = Run<PVUEActionsClientOpenTrade>(a => { a.offeredInventoryInstanceIds.Values = new[] { potion }; a.requestedCatalogItemIds.Values = new[] { "sword" }; });
            string tradeId = ((WeltaLin.ClientModels.TradeInfo)open.tradeInfo.Value).tradeInfo.TradeId;
            string cancelledId = ((WeltaLin.ClientModels.TradeInfo)cancelled.tradeInfo.Value).tradeInfo.TradeId;
            var cancel = Run<PVUEActionsClientCancelTrade>(a => a.tradeID.Value = cancelledId);
            SignIn("bob");
            // Bob accepts ann's first trade by giving the key instance that the trade requested.
            // The sword moves to bob and the key to ann.
            var accept = Run<PVUEActionsClientAcceptTrade>(a => { a.offeringPlayerID.Value = ann; a.tradeID.Value = tradeId; a.acceptedInstanceIds.Values = new object[] { key }; });
            var status = Run<PVUEActionsClientGetTradeStatus>(a => { a.offeringPlayerID.Value = ann; a.tradeID.Value = tradeId; });
            // Bob opened no trades, so his Filled query finds the trade only in acceptedTrades and
            // his openedTrades is empty.
            var bobs = Run<PVUEActionsClientGetPlayerTrades>(a => a.statusFilter = TradeStatus.Filled);
            var properties = Run<PVUEActionsClientGetTradeInfoProperties>(a => a.tradeInfo = status.tradeInfo);
            var fromIndex = Run<PVUEActionsClientGetTradeInfoPropertiesFromIndex>(a => { a.tradeInfos = bobs.acceptedTrades; a.index.Value = 0; });
            SignIn("ann");
            var anns = Run<PVUEActionsClientGetPlayerTrades>(a => a.statusFilter = TradeStatus.Cancelled);
            // With no status filter, ann's trades come back in the order they were opened: the
            // filled one, then the cancelled one.
            var annsAll = Run<PVUEActionsClientGetPlayerTrades>();

            Assert.True(open.Finished && cancel.Finished && accept.Finished);
            Assert.Equal(TradeStatus.Cancelled, ((WeltaLin.ClientModels.TradeInfo)cancel.tradeInfo.Value).tradeInfo.Status);
            Assert.Equal(new[] { "Filled", tradeId, ann, bob }, new[] { properties.status.Value, properties.tradeID.Value, properties.offeringPlayerID.Value, properties.acceptedPlayerID.Value });
            Assert.Equal(new[] { sword }, properties.offeredInventoryInstanceIds.Values);
            Assert.Equal(new[] { "sword" }, properties.offeredCatalogItemIds.Values);
            Assert.Equal(new[] { key }, properties.acceptedInventoryInstanceIds.Values);
            Assert.Empty(properties.allowedPlayerIds.Values);
            // The filled time is set on acceptance, while cancelledAt stays an empty string
            // because this trade was never cancelled.
            Assert.NotEqual("", properties.filledAt.Value);
            Assert.Equal("", properties.cancelledAt.Value);
            Assert.Equal(tradeId, fromIndex.tradeID.Value);
            Assert.Empty(bobs.openedTrades.Values);
            Assert.Equal(new[] { cancelledId }, anns.openedTrades.Values.Select(t => ((WeltaLin.ClientModels.TradeInfo)t).tradeInfo.TradeId));
            Assert.Equal(new[] { tradeId, cancelledId }, annsAll.openedTrades.Values.Select(t => ((WeltaLin.ClientModels.TradeInfo)t).tradeInfo.TradeId));
            Assert.Equal(new[] { "sword" }, Title.Players[bob].Inventory.Select(i => i.ItemId));
            // Ann ends with the potion given back from the cancelled trade and the key she got
            // from bob.
            Assert.Equal(new[] { "potion", "key" }, Title.Players[ann].Inventory.Select(i => i.ItemId));
        }

        [Fact]
        public void ATradeIsAcceptedOnlyByAnAllowedPlayerWithTheRequestedItems()
        {
            Stock();
            string bob = SignIn("bob");
            string bobsSword = Instance(Buy("sword", 30).items.Values[0]).ItemInstanceId;
            // Cy signs in here, before ann opens the trade, and again later to try accepting it.
            SignIn("cy");
            string ann = SignIn("ann");
            string potion = Instance(Buy("potion", 5).items.Values[0]).ItemInstanceId;
            // The trade limits acceptance to bob through allowedPlayerIds.
            var open = Run<PVUEActionsClientOpenTrade>(a => { a.offeredInventoryInstanceIds.Values = new[] { potion }; a.requestedCatalogItemIds.Values = new[] { "key" }; a.allowedPlayerIds.Values = new[] { bob }; });
            string tradeId = ((WeltaLin.ClientModels.TradeInfo)open.tradeInfo.Value).tradeInfo.TradeId;

            SignIn("cy");
            // Cy is not in the allowed list, so the trade is refused with
            // TradeAcceptingUserNotAllowed before any items are checked.
            AssertFailed(Run<PVUEActionsClientAcceptTrade>(a => { a.offeringPlayerID.Value = ann; a.tradeID.Value = tradeId; a.acceptedInstanceIds.Values = new string[0]; }), PlayFabErrorCode.TradeAcceptingUserNotAllowed);
            SignIn("bob");
            // The trade requested a key, so bob offering his sword is refused with
            // TradeMissingOfferedAndAcceptedItems.
            AssertFailed(Run<PVUEActionsClientAcceptTrade>(a => { a.offeringPlayerID.Value = ann; a.tradeID.Value = tradeId; a.acceptedInstanceIds.Values = new[] { bobsSword }; }), PlayFabErrorCode.TradeMissingOfferedAndAcceptedItems);
            // The potion instance belongs to ann, not bob, so offering it is refused with
            // TradeInventoryItemIsNotOwned.
            AssertFailed(Run<PVUEActionsClientAcceptTrade>(a => { a.offeringPlayerID.Value = ann; a.tradeID.Value = tradeId; a.acceptedInstanceIds.Values = new[] { potion }; }), PlayFabErrorCode.TradeInventoryItemIsNotOwned);
            // The trade is ann's, so cancelling it while bob is signed in reports
            // TradeDoesNotExist.
            AssertFailed(Run<PVUEActionsClientCancelTrade>(a => a.tradeID.Value = tradeId), PlayFabErrorCode.TradeDoesNotExist);
        }
    }
}
