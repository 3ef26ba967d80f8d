// Stand-in for the PlayFab service: the title's economy (currencies, catalog, stores, purchases,
// inventories, containers, coupons and trades). App-store receipts and real-money payments are
// billing, which is not rebuilt: they answer unpaid unless a test marks that receipt or order paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>What holds items and currencies: a player or one of their characters.</summary>
    public class InventoryOwner
    {
        public readonly List<ItemInstance> Inventory = new List<ItemInstance>();
        public readonly Dictionary<string, int> VirtualCurrency = new Dictionary<string, int>();
    }

    public partial class Player : InventoryOwner
    {
        /// <summary>When each rechargeable currency was last recharged.</summary>
        public readonly Dictionary<string, DateTime> RechargedAt = new Dictionary<string, DateTime>();
    }

    /// <summary>How a currency refills by itself, up to its maximum.</summary>
    public class CurrencyRecharge
    {
        public int RechargeMax;
        public int RechargeRatePerDay;
    }

    /// <summary>A purchase order, from StartPurchase to ConfirmPurchase.</summary>
    public class Order
    {
        public string OrderId;
        public string PlayFabId;
        public string CatalogVersion;
        public List<CartItem> Contents;
        public List<uint> Quantities;
        public List<PaymentOption> PaymentOptions;
        public string Status = "Init";
        public string PaymentProvider;
        public string Currency;
        public string TransactionId;
        public DateTime PurchaseDate;
    }

    public partial class PlayFabTitle
    {
        /// <summary>The payment provider of the title's own virtual currencies.</summary>
        public const string TitleProvider = "Title";

        /// <summary>The payment provider that stands in for every real-money payment.</summary>
        public const string RealMoneyProvider = "RealMoney";

        public string PrimaryCatalogVersion = "Main";
        /// <summary>The catalogs, by version.</summary>
        public readonly Dictionary<string, List<CatalogItem>> Catalogs = new Dictionary<string, List<CatalogItem>>();
        /// <summary>The stores, by store ID: their items and store prices.</summary>
        public readonly Dictionary<string, List<StoreItem>> Stores = new Dictionary<string, List<StoreItem>>();
        /// <summary>The currencies, with the balance a new player starts with.</summary>
        public readonly Dictionary<string, int> Currencies = new Dictionary<string, int>();
        public readonly Dictionary<string, CurrencyRecharge> Recharges = new Dictionary<string, CurrencyRecharge>();
        /// <summary>The coupon codes, with the catalog item IDs that each grants.</summary>
        public readonly Dictionary<string, List<string>> Coupons = new Dictionary<string, List<string>>();
        /// <summary>The app-store receipts that a test marked valid; every other receipt is refused.</summary>
        public readonly HashSet<string> ValidReceipts = new HashSet<string>();
        /// <summary>The orders that a test marked paid by a real-money provider.</summary>
        public readonly HashSet<string> PaidOrders = new HashSet<string>();
        public readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();
        public readonly List<TradeInfo> Trades = new List<TradeInfo>();
        readonly HashSet<string> redeemedCoupons = new HashSet<string>();
        readonly Dictionary<string, List<ItemInstance>> tradeEscrow = new Dictionary<string, List<ItemInstance>>();

        /// <summary>A copy of the model as it is now, so that later changes do not reach an answer already given.</summary>
        static T Snapshot<T>(T model)
        {
            return (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(model, null);
        }

        List<CatalogItem> Catalog(string catalogVersion)
        {
            List<CatalogItem> catalog;
            string version = String.IsNullOrEmpty(catalogVersion) ? PrimaryCatalogVersion : catalogVersion;
            if (!Catalogs.TryGetValue(version, out catalog)) { throw Fail(PlayFabErrorCode.CatalogNotConfigured, "No catalog version " + version); }
            return catalog;
        }

        CatalogItem CatalogItem(string catalogVersion, string itemId)
        {
            CatalogItem item = Catalog(catalogVersion).FirstOrDefault(i => i.ItemId == itemId);
            if (item == null) { throw Fail(PlayFabErrorCode.ItemNotFound, "No catalog item " + itemId); }
            return item;
        }

        List<StoreItem> Store(string storeId)
        {
            List<StoreItem> store;
            if (storeId == null || !Stores.TryGetValue(storeId, out store)) { throw Fail(PlayFabErrorCode.StoreNotFound, "No store " + storeId); }
            return store;
        }

        /// <summary>The item's virtual (or real) currency prices: the store's where a store is named, else the catalog's.</summary>
        Dictionary<string, uint> Prices(CatalogItem item, string storeId, bool realMoney = false)
        {
            if (String.IsNullOrEmpty(storeId)) { return new Dictionary<string, uint>((realMoney ? item.RealCurrencyPrices : item.VirtualCurrencyPrices) ?? new Dictionary<string, uint>()); }
            StoreItem storeItem = Store(storeId).FirstOrDefault(i => i.ItemId == item.ItemId);
            if (storeItem == null) { throw Fail(PlayFabErrorCode.ItemNotFound, "Store " + storeId + " has no item " + item.ItemId); }
            return new Dictionary<string, uint>((realMoney ? storeItem.RealCurrencyPrices : storeItem.VirtualCurrencyPrices) ?? new Dictionary<string, uint>());
        }

        ItemInstance Owned(InventoryOwner owner, string itemInstanceId)
        {
            ItemInstance instance = owner.Inventory.FirstOrDefault(i => i.ItemInstanceId == itemInstanceId);
            if (instance == null) { throw Fail(PlayFabErrorCode.ItemNotFound, "No item instance " + itemInstanceId + " in the inventory"); }
            return instance;
        }

        /// <summary>The player's balances, after the rechargeable currencies refilled for the time gone by.</summary>
        Dictionary<string, int> Balances(Player player)
        {
            DateTime now = DateTime.UtcNow;
            foreach (KeyValuePair<string, CurrencyRecharge> recharge in Recharges)
            {
                double secondsPerUnit = 86400.0 / recharge.Value.RechargeRatePerDay;
                DateTime since;
                if (!player.RechargedAt.TryGetValue(recharge.Key, out since)) { since = player.Created; }
                int balance;
                player.VirtualCurrency.TryGetValue(recharge.Key, out balance);
                int units = (int)((now - since).TotalSeconds / secondsPerUnit);
                if (balance + units >= recharge.Value.RechargeMax)
                {
                    player.VirtualCurrency[recharge.Key] = Math.Max(balance, recharge.Value.RechargeMax);
                    player.RechargedAt[recharge.Key] = now;
                }
                else
                {
                    player.VirtualCurrency[recharge.Key] = balance + units;
                    player.RechargedAt[recharge.Key] = since.AddSeconds(units * secondsPerUnit);
                }
            }
            return new Dictionary<string, int>(player.VirtualCurrency);
        }

        Dictionary<string, VirtualCurrencyRechargeTime> RechargeTimes(Player player)
        {
            Balances(player);
            return Recharges.ToDictionary(pair => pair.Key, pair =>
            {
                DateTime next = player.RechargedAt[pair.Key].AddSeconds(86400.0 / pair.Value.RechargeRatePerDay);
                return new VirtualCurrencyRechargeTime
                {
                    RechargeMax = pair.Value.RechargeMax,
                    RechargeTime = next,
                    SecondsToRecharge = Math.Max(0, (int)Math.Ceiling((next - DateTime.UtcNow).TotalSeconds))
                };
            });
        }

        void AddCurrency(InventoryOwner owner, string currency, int amount)
        {
            int balance;
            owner.VirtualCurrency.TryGetValue(currency, out balance);
            if (balance + amount < 0) { throw Fail(PlayFabErrorCode.InsufficientFunds, "Insufficient " + currency); }
            owner.VirtualCurrency[currency] = balance + amount;
        }

        /// <summary>Grants the catalog item; a bundle grants its contents and currencies too.</summary>
        List<ItemInstance> Grant(InventoryOwner owner, string catalogVersion, string itemId, string unitCurrency = null, uint unitPrice = 0, string annotation = null, string bundleParent = null)
        {
            CatalogItem item = CatalogItem(catalogVersion, itemId);
            DateTime now = DateTime.UtcNow;
            var instance = new ItemInstance
            {
                ItemId = item.ItemId,
                ItemInstanceId = NewId(),
                ItemClass = item.ItemClass,
                CatalogVersion = String.IsNullOrEmpty(catalogVersion) ? PrimaryCatalogVersion : catalogVersion,
                DisplayName = item.DisplayName,
                PurchaseDate = now,
                UnitCurrency = unitCurrency,
                UnitPrice = unitPrice,
                Annotation = annotation,
                BundleParent = bundleParent
            };
            if (item.Consumable != null)
            {
                instance.RemainingUses = (int?)item.Consumable.UsageCount;
                instance.UsesIncrementedBy = (int?)item.Consumable.UsageCount;
                instance.Expiration = item.Consumable.UsagePeriod.HasValue ? now.AddSeconds(item.Consumable.UsagePeriod.Value) : (DateTime?)null;
            }
            owner.Inventory.Add(instance);
            var granted = new List<ItemInstance> { instance };
            if (item.Bundle != null)
            {
                instance.BundleContents = new List<string>(item.Bundle.BundledItems ?? new List<string>());
                foreach (string bundled in instance.BundleContents)
                {
                    granted.AddRange(Grant(owner, catalogVersion, bundled, bundleParent: instance.ItemInstanceId));
                }
                foreach (KeyValuePair<string, uint> currency in item.Bundle.BundledVirtualCurrencies ?? new Dictionary<string, uint>())
                {
                    AddCurrency(owner, currency.Key, (int)currency.Value);
                }
            }
            return granted.Select(Snapshot).ToList();
        }

        ModifyUserVirtualCurrencyResult ChangeCurrency(string currency, int change)
        {
            Player me = Me();
            Require(currency, "VirtualCurrency");
            if (change == 0) { throw Fail(PlayFabErrorCode.InvalidParams, "Amount must be more than zero"); }
            Balances(me);
            AddCurrency(me, currency, change);
            return new ModifyUserVirtualCurrencyResult { PlayFabId = me.PlayFabId, VirtualCurrency = currency, BalanceChange = change, Balance = me.VirtualCurrency[currency] };
        }

        /// <summary>
        /// This stub serves this call and the subtract call for any signed-in player, unlike
        /// PlayFab, which refuses them from the client unless the title has enabled them in the
        /// Game Manager.
        /// </summary>
        public ModifyUserVirtualCurrencyResult AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request) { return ChangeCurrency(request.VirtualCurrency, Math.Max(0, request.Amount)); }

        public ModifyUserVirtualCurrencyResult SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request) { return ChangeCurrency(request.VirtualCurrency, -Math.Max(0, request.Amount)); }

        public GetCatalogItemsResult GetCatalogItems(GetCatalogItemsRequest request)
        {
            Me();
            return new GetCatalogItemsResult { Catalog = new List<CatalogItem>(Catalog(request.CatalogVersion)) };
        }

        public GetStoreItemsResult GetStoreItems(GetStoreItemsRequest request)
        {
            Me();
            return new GetStoreItemsResult { Store = new List<StoreItem>(Store(request.StoreId)) };
        }

        public PurchaseItemResult PurchaseItem(PurchaseItemRequest request)
        {
            Player me = Me();
            InventoryOwner owner = Holder(request.CharacterId);
            CatalogItem item = CatalogItem(request.CatalogVersion, request.ItemId);
            uint price;
            if (request.VirtualCurrency == null || !Prices(item, request.StoreId).TryGetValue(request.VirtualCurrency, out price))
            {
                throw Fail(PlayFabErrorCode.WrongVirtualCurrency, item.ItemId + " has no price in " + request.VirtualCurrency);
            }
            if (request.Price != price) { throw Fail(PlayFabErrorCode.WrongPrice, "The price of " + item.ItemId + " is " + price); }
            Balances(me);
            AddCurrency(me, request.VirtualCurrency, -(int)price);
            return new PurchaseItemResult { Items = Grant(owner, request.CatalogVersion, item.ItemId, request.VirtualCurrency, price) };
        }

        public StartPurchaseResult StartPurchase(StartPurchaseRequest request)
        {
            Player me = Me();
            if (request.Items == null || request.Items.Count == 0) { throw Fail(PlayFabErrorCode.InvalidParams, "Items is required"); }
            var order = new Order { OrderId = NewId(), PlayFabId = me.PlayFabId, CatalogVersion = request.CatalogVersion, Contents = new List<CartItem>(), Quantities = new List<uint>(), PurchaseDate = DateTime.UtcNow };
            foreach (ItemPurchaseRequest wanted in request.Items)
            {
                CatalogItem item = CatalogItem(request.CatalogVersion, wanted.ItemId);
                order.Contents.Add(new CartItem
                {
                    ItemId = item.ItemId,
                    ItemClass = item.ItemClass,
                    DisplayName = item.DisplayName,
                    Description = item.Description,
                    VirtualCurrencyPrices = Prices(item, request.StoreId),
                    RealCurrencyPrices = Prices(item, request.StoreId, true),
                    VCAmount = new Dictionary<string, uint>(item.Bundle != null && item.Bundle.BundledVirtualCurrencies != null ? item.Bundle.BundledVirtualCurrencies : new Dictionary<string, uint>())
                });
                order.Quantities.Add(Math.Max(1, wanted.Quantity));
            }
            // A currency is a payment option when every item of the cart has a price in it.
            order.PaymentOptions = new List<PaymentOption>();
            foreach (bool virtualCurrency in new[] { true, false })
            {
                Func<CartItem, Dictionary<string, uint>> prices = c => virtualCurrency ? c.VirtualCurrencyPrices : c.RealCurrencyPrices;
                foreach (string currency in prices(order.Contents[0]).Keys.Where(code => order.Contents.All(c => prices(c).ContainsKey(code))))
                {
                    uint total = 0;
                    for (int i = 0; i < order.Contents.Count; i++) { total += prices(order.Contents[i])[currency] * order.Quantities[i]; }
                    order.PaymentOptions.Add(new PaymentOption { Currency = currency, Price = total, ProviderName = virtualCurrency ? TitleProvider : RealMoneyProvider, StoreCredit = 0 });
                }
            }
            Orders.Add(order.OrderId, order);
            return new StartPurchaseResult
            {
                OrderId = order.OrderId,
                Contents = order.Contents.Select(Snapshot).ToList(),
                PaymentOptions = order.PaymentOptions.Select(Snapshot).ToList(),
                VirtualCurrencyBalances = Balances(me)
            };
        }

        Order MyOrder(string orderId)
        {
            Player me = Me();
            Order order;
            if (orderId == null || !Orders.TryGetValue(orderId, out order) || order.PlayFabId != me.PlayFabId) { throw Fail(PlayFabErrorCode.PurchaseDoesNotExist, "No order " + orderId); }
            return order;
        }

        public PayForPurchaseResult PayForPurchase(PayForPurchaseRequest request)
        {
            Player me = Me();
            Order order = MyOrder(request.OrderId);
            if (order.Status != "Init") { throw Fail(PlayFabErrorCode.InvalidPurchaseTransactionStatus, "Order " + order.OrderId + " is " + order.Status); }
            // This stub knows only these two provider names, unlike PlayFab, which names each
            // real-money provider it supports (PayPal, for example).
            if (request.ProviderName != TitleProvider && request.ProviderName != RealMoneyProvider) { throw Fail(PlayFabErrorCode.InvalidPaymentProvider, "Unknown payment provider " + request.ProviderName); }
            PaymentOption option = order.PaymentOptions.FirstOrDefault(o => o.Currency == request.Currency && o.ProviderName == request.ProviderName);
            if (option == null) { throw Fail(PlayFabErrorCode.WrongVirtualCurrency, "The order cannot be paid in " + request.Currency); }
            order.PaymentProvider = request.ProviderName;
            order.Currency = option.Currency;
            order.TransactionId = String.IsNullOrEmpty(request.ProviderTransactionId) ? order.OrderId : request.ProviderTransactionId;
            if (request.ProviderName == TitleProvider)
            {
                Balances(me);
                AddCurrency(me, option.Currency, -(int)option.Price);
                order.Status = "Paid";
            }
            else if (PaidOrders.Contains(order.OrderId))
            {
                order.Status = "Paid";
            }
            return new PayForPurchaseResult
            {
                OrderId = order.OrderId,
                Status = order.Status,
                PurchaseCurrency = option.Currency,
                PurchasePrice = option.Price,
                CreditApplied = 0,
                VCAmount = request.ProviderName == TitleProvider ? new Dictionary<string, int> { { option.Currency, (int)option.Price } } : new Dictionary<string, int>(),
                VirtualCurrency = Balances(me)
            };
        }

        public ConfirmPurchaseResult ConfirmPurchase(ConfirmPurchaseRequest request)
        {
            Player me = Me();
            Order order = MyOrder(request.OrderId);
            if (order.Status != "Paid") { throw Fail(PlayFabErrorCode.InvalidPurchaseTransactionStatus, "Order " + order.OrderId + " is " + order.Status); }
            var items = new List<ItemInstance>();
            for (int i = 0; i < order.Contents.Count; i++)
            {
                uint price;
                if (!order.Contents[i].VirtualCurrencyPrices.TryGetValue(order.Currency, out price)) { order.Contents[i].RealCurrencyPrices.TryGetValue(order.Currency, out price); }
                for (int n = 0; n < order.Quantities[i]; n++)
                {
                    items.AddRange(Grant(me, order.CatalogVersion, order.Contents[i].ItemId, order.Currency, price));
                }
            }
            order.Status = "Confirmed";
            return new ConfirmPurchaseResult { OrderId = order.OrderId, PurchaseDate = order.PurchaseDate, Items = items };
        }

        public GetPurchaseResult GetPurchase(GetPurchaseRequest request)
        {
            Order order = MyOrder(request.OrderId);
            return new GetPurchaseResult { OrderId = order.OrderId, PaymentProvider = order.PaymentProvider, TransactionId = order.TransactionId, TransactionStatus = order.Status, PurchaseDate = order.PurchaseDate };
        }

        public RedeemCouponResult RedeemCoupon(RedeemCouponRequest request)
        {
            Player me = Me();
            List<string> itemIds;
            if (request.CouponCode == null || !Coupons.TryGetValue(request.CouponCode, out itemIds)) { throw Fail(PlayFabErrorCode.CouponCodeNotFound, "No coupon " + request.CouponCode); }
            if (!redeemedCoupons.Add(request.CouponCode)) { throw Fail(PlayFabErrorCode.CouponAlreadyRedeemed, "Coupon already redeemed"); }
            // This stub always grants the items to the signed-in player, unlike PlayFab, which
            // grants them to the character that the request names.
            return new RedeemCouponResult { GrantedItems = itemIds.SelectMany(id => Grant(me, request.CatalogVersion, id)).ToList() };
        }

        public GetUserInventoryResult GetUserInventory(GetUserInventoryRequest request)
        {
            Player me = Me();
            return new GetUserInventoryResult { Inventory = me.Inventory.Select(Snapshot).ToList(), VirtualCurrency = Balances(me), VirtualCurrencyRechargeTimes = RechargeTimes(me) };
        }

        /// <summary>Takes uses off a consumable instance; one left with none leaves the inventory.</summary>
        int Consume(InventoryOwner owner, ItemInstance instance, int count)
        {
            if (!instance.RemainingUses.HasValue)
            {
                owner.Inventory.Remove(instance);
                return 0;
            }
            if (count <= 0 || count > instance.RemainingUses.Value) { throw Fail(PlayFabErrorCode.NoRemainingUses, "Item instance " + instance.ItemInstanceId + " has " + instance.RemainingUses + " uses left"); }
            instance.RemainingUses -= count;
            if (instance.RemainingUses == 0) { owner.Inventory.Remove(instance); }
            return instance.RemainingUses.Value;
        }

        public ConsumeItemResult ConsumeItem(ConsumeItemRequest request)
        {
            InventoryOwner owner = Holder(request.CharacterId);
            ItemInstance instance = Owned(owner, request.ItemInstanceId);
            if (!instance.RemainingUses.HasValue) { throw Fail(PlayFabErrorCode.NoRemainingUses, "Item instance " + instance.ItemInstanceId + " is not consumable"); }
            return new ConsumeItemResult { ItemInstanceId = instance.ItemInstanceId, RemainingUses = Consume(owner, instance, request.ConsumeCount) };
        }

        /// <summary>Opens a container the owner has, with its key where the catalog names one.</summary>
        UnlockContainerItemResult Unlock(InventoryOwner owner, string catalogVersion, ItemInstance container, string keyItemInstanceId)
        {
            catalogVersion = String.IsNullOrEmpty(catalogVersion) ? container.CatalogVersion : catalogVersion;
            CatalogItem item = CatalogItem(catalogVersion, container.ItemId);
            if (item.Container == null) { throw Fail(PlayFabErrorCode.ItemNotFound, item.ItemId + " is not a container"); }
            ItemInstance key = null;
            if (!String.IsNullOrEmpty(item.Container.KeyItemId))
            {
                key = owner.Inventory.FirstOrDefault(i => i.ItemId == item.Container.KeyItemId && (String.IsNullOrEmpty(keyItemInstanceId) || i.ItemInstanceId == keyItemInstanceId));
                if (key == null) { throw Fail(PlayFabErrorCode.NoKeyInInventory, "The key " + item.Container.KeyItemId + " is not in the inventory"); }
                Consume(owner, key, 1);
            }
            Consume(owner, container, 1);
            var currencies = new Dictionary<string, uint>(item.Container.VirtualCurrencyContents ?? new Dictionary<string, uint>());
            foreach (KeyValuePair<string, uint> currency in currencies)
            {
                AddCurrency(owner, currency.Key, (int)currency.Value);
            }
            return new UnlockContainerItemResult
            {
                UnlockedItemInstanceId = container.ItemInstanceId,
                UnlockedWithItemInstanceId = key == null ? null : key.ItemInstanceId,
                GrantedItems = (item.Container.ItemContents ?? new List<string>()).SelectMany(id => Grant(owner, catalogVersion, id)).ToList(),
                VirtualCurrency = currencies
            };
        }

        public UnlockContainerItemResult UnlockContainerItem(UnlockContainerItemRequest request)
        {
            InventoryOwner owner = Holder(request.CharacterId);
            ItemInstance container = owner.Inventory.FirstOrDefault(i => i.ItemId == request.ContainerItemId);
            if (container == null) { throw Fail(PlayFabErrorCode.ItemNotFound, "No " + request.ContainerItemId + " in the inventory"); }
            return Unlock(owner, request.CatalogVersion, container, null);
        }

        public UnlockContainerItemResult UnlockContainerInstance(UnlockContainerInstanceRequest request)
        {
            InventoryOwner owner = Holder(request.CharacterId);
            return Unlock(owner, request.CatalogVersion, Owned(owner, request.ContainerItemInstanceId), request.KeyItemInstanceId);
        }

        void Validate(string receipt)
        {
            Me();
            if (receipt == null || !ValidReceipts.Contains(receipt)) { throw Fail(PlayFabErrorCode.InvalidReceipt, "The receipt was refused"); }
        }

        /// <summary>
        /// A receipt in ValidReceipts gets an empty result in this stub and nothing reaches the
        /// inventory, unlike PlayFab, which grants the catalog item that matches the purchased
        /// product. The same holds for the Google Play, iOS and restore calls below.
        /// </summary>
        public ValidateAmazonReceiptResult ValidateAmazonIAPReceipt(ValidateAmazonReceiptRequest request) { Validate(request.ReceiptId); return new ValidateAmazonReceiptResult(); }

        public ValidateGooglePlayPurchaseResult ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request) { Validate(request.ReceiptJson); return new ValidateGooglePlayPurchaseResult(); }

        public ValidateIOSReceiptResult ValidateIOSReceipt(ValidateIOSReceiptRequest request) { Validate(request.ReceiptData); return new ValidateIOSReceiptResult(); }

        public RestoreIOSPurchasesResult RestoreIOSPurchases(RestoreIOSPurchasesRequest request) { Validate(request.ReceiptData); return new RestoreIOSPurchasesResult(); }

        public OpenTradeResponse OpenTrade(OpenTradeRequest request)
        {
            Player me = Me();
            var offered = new List<ItemInstance>();
            foreach (string instanceId in request.OfferedInventoryInstanceIds ?? new List<string>())
            {
                ItemInstance instance = me.Inventory.FirstOrDefault(i => i.ItemInstanceId == instanceId);
                if (instance == null) { throw Fail(PlayFabErrorCode.TradeInventoryItemIsNotOwned, "Item instance " + instanceId + " is not owned"); }
                offered.Add(instance);
            }
            var trade = new TradeInfo
            {
                TradeId = NewId(),
                OfferingPlayerId = me.PlayFabId,
                OfferedInventoryInstanceIds = offered.Select(i => i.ItemInstanceId).ToList(),
                OfferedCatalogItemIds = offered.Select(i => i.ItemId).ToList(),
                RequestedCatalogItemIds = new List<string>(request.RequestedCatalogItemIds ?? new List<string>()),
                AllowedPlayerIds = request.AllowedPlayerIds == null ? null : new List<string>(request.AllowedPlayerIds),
                Status = TradeStatus.Open,
                OpenedAt = DateTime.UtcNow
            };
            if (trade.OfferedInventoryInstanceIds.Count == 0 && trade.RequestedCatalogItemIds.Count == 0)
            {
                throw Fail(PlayFabErrorCode.TradeMissingOfferedAndAcceptedItems, "A trade offers or requests something");
            }
            foreach (ItemInstance instance in offered) { me.Inventory.Remove(instance); }
            tradeEscrow.Add(trade.TradeId, offered);
            Trades.Add(trade);
            return new OpenTradeResponse { Trade = Snapshot(trade) };
        }

        TradeInfo Trade(string offeringPlayerId, string tradeId)
        {
            TradeInfo trade = Trades.FirstOrDefault(t => t.TradeId == tradeId && t.OfferingPlayerId == offeringPlayerId);
            if (trade == null) { throw Fail(PlayFabErrorCode.TradeDoesNotExist, "No trade " + tradeId); }
            return trade;
        }

        public AcceptTradeResponse AcceptTrade(AcceptTradeRequest request)
        {
            Player me = Me();
            TradeInfo trade = Trade(request.OfferingPlayerId, request.TradeId);
            if (trade.Status != TradeStatus.Open) { throw Fail(PlayFabErrorCode.TradeStatusNotValidForAccepting, "The trade is " + trade.Status); }
            if (trade.OfferingPlayerId == me.PlayFabId || (trade.AllowedPlayerIds != null && !trade.AllowedPlayerIds.Contains(me.PlayFabId)))
            {
                throw Fail(PlayFabErrorCode.TradeAcceptingUserNotAllowed, "This player may not accept the trade");
            }
            var accepted = new List<ItemInstance>();
            foreach (string instanceId in request.AcceptedInventoryInstanceIds ?? new List<string>())
            {
                ItemInstance instance = me.Inventory.FirstOrDefault(i => i.ItemInstanceId == instanceId);
                if (instance == null) { throw Fail(PlayFabErrorCode.TradeInventoryItemIsNotOwned, "Item instance " + instanceId + " is not owned"); }
                accepted.Add(instance);
            }
            if (!accepted.Select(i => i.ItemId).OrderBy(id => id).SequenceEqual(trade.RequestedCatalogItemIds.OrderBy(id => id)))
            {
                throw Fail(PlayFabErrorCode.TradeMissingOfferedAndAcceptedItems, "The accepted items are not the requested ones");
            }
            Player offerer = Players[trade.OfferingPlayerId];
            foreach (ItemInstance instance in accepted)
            {
                me.Inventory.Remove(instance);
                offerer.Inventory.Add(instance);
            }
            me.Inventory.AddRange(tradeEscrow[trade.TradeId]);
            tradeEscrow.Remove(trade.TradeId);
            trade.Status = TradeStatus.Filled;
            trade.FilledAt = DateTime.UtcNow;
            trade.AcceptedPlayerId = me.PlayFabId;
            trade.AcceptedInventoryInstanceIds = accepted.Select(i => i.ItemInstanceId).ToList();
            return new AcceptTradeResponse { Trade = Snapshot(trade) };
        }

        public CancelTradeResponse CancelTrade(CancelTradeRequest request)
        {
            Player me = Me();
            TradeInfo trade = Trade(me.PlayFabId, request.TradeId);
            if (trade.Status != TradeStatus.Open) { throw Fail(PlayFabErrorCode.TradeStatusNotValidForCancelling, "The trade is " + trade.Status); }
            me.Inventory.AddRange(tradeEscrow[trade.TradeId]);
            tradeEscrow.Remove(trade.TradeId);
            trade.Status = TradeStatus.Cancelled;
            trade.CancelledAt = DateTime.UtcNow;
            return new CancelTradeResponse { Trade = Snapshot(trade) };
        }

        public GetPlayerTradesResponse GetPlayerTrades(GetPlayerTradesRequest request)
        {
            Player me = Me();
            Func<TradeInfo, bool> status = t => !request.StatusFilter.HasValue || t.Status == request.StatusFilter;
            return new GetPlayerTradesResponse
            {
                OpenedTrades = Trades.Where(t => t.OfferingPlayerId == me.PlayFabId && status(t)).Select(Snapshot).ToList(),
                AcceptedTrades = Trades.Where(t => t.AcceptedPlayerId == me.PlayFabId && status(t)).Select(Snapshot).ToList()
            };
        }

        public GetTradeStatusResponse GetTradeStatus(GetTradeStatusRequest request)
        {
            Me();
            return new GetTradeStatusResponse { Trade = Snapshot(Trade(request.OfferingPlayerId, request.TradeId)) };
        }
    }
}
