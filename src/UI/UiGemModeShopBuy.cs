namespace UI
{
    /// <summary>
    /// The buy pop-up of the shops that are not refreshed by hand (prefab UiShop/GemModeShopBuy):
    /// the same goods and purchase as the shop buy pop-up, in its own prefab.
    /// </summary>
    public class UiGemModeShopBuy : UiShopBuyPanel
    {
        public override string GetResPath()
        {
            return "GemModeShopBuy.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GemModeShopBuy;
        }
    }
}
