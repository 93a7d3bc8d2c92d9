namespace Velnotia.Shop {
    /// <summary>
    /// The game's SKUs; a member's name is the SKU string of its store entry.
    /// </summary>
    public enum IAPSKU {
        Best1, Best2, Best3, Best4,
        Building1, Building2, Building3, Building4, Building5,
        Food1, Food2, Food3, Food4, Food5,
        Equipment1, Equipment2, Equipment3, Equipment4, Equipment5,
        Experience1, Experience2, Experience3, Experience4, Experience5,
        Weapon1, Weapon2, Weapon3, Weapon4, Weapon5,
        Cloth1, Cloth2, Cloth3, Cloth4, Cloth5,
        Money1, Money2, Money3, Money4, Money5,
        Video,
    }
}
