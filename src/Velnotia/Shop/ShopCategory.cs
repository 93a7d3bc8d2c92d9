/*
 * Lists the shop's categories; the values count up from Best, which is zero.
 */
namespace Velnotia.Shop {
    public enum ShopCategory {
        Best,
        Building,
        Food,
        Equipment,
        Experience,
        Weapon,
        Cloth,
        Money,
        Inbox,
    }
}
