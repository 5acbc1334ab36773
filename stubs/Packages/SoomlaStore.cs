// Stand-in for the Soomla store (a billing service, not rebuilt and not Soomla's code): the catalogue
// types that PaidAssets declares, keeping what they are given. Nothing is sold here: there is no
// purchase call.
using System.Collections.Generic;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public class PurchaseWithMarket
    {
        public readonly string ProductId;
        public readonly double Price;

        public PurchaseWithMarket(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }

    public abstract class VirtualGood
    {
        public readonly string Name;
        public readonly string Description;
        public readonly string ItemId;
        public readonly PurchaseWithMarket PurchaseType;

        protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
            PurchaseType = purchaseType;
        }
    }

    /// <summary>A good bought once that stays owned.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class VirtualCategory
    {
        public readonly string Name;
        public readonly List<string> GoodItemIds;

        public VirtualCategory(string name, List<string> goodsItemIds)
        {
            Name = name;
            GoodItemIds = goodsItemIds;
        }
    }

    public class VirtualCurrency
    {
    }

    public class VirtualCurrencyPack
    {
    }
}
