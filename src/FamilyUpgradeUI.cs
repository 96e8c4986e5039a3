/*
 * Panel that takes a family record and passes it to both upgrade items, family level and storage,
 * which each show it.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;

public class FamilyUpgradeUI : YxBaseUI {
    
    private FamilyInfoData infoData;
    public FamilyUpgradeItem upgradeItem;
    public FamilyUpgradeStorageItem upgradeStorageItem;

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, gameObject);
        upgradeItem.Show(infoData);
        upgradeStorageItem.Show(infoData);
    }
}
