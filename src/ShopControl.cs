/*
 * Greys out shop entries that can no longer be bought. The blood item is disabled once MaxLifeNum
 * reaches 8, and each weapon's three entries once its count in MenuControl reaches 10000; the
 * matching price labels are blanked.
 */
using UnityEngine;

[System.Serializable]
public class ShopControl : MonoBehaviour
{
    public UIListItem bloodItem;
    public UIListItem[] blueredItem;
    public UIListItem[] fireItem;
    public UIListItem[] greenItem;
    public UIListItem[] sandanItem;
    public UIListItem[] waveItem;

    public SpriteText[] bloodText;
    public SpriteText[] blueredText;
    public SpriteText[] fireText;
    public SpriteText[] greenText;
    public SpriteText[] sandanText;
    public SpriteText[] waveText;

    private int tempID;
    
    public void FreshShopItem()
    {
        
        // Items are only disabled here; nothing in this method turns them back on.
        if (MenuControl.MaxLifeNum >= 8)
        {
            bloodItem.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            bloodText[0].Text = bloodText[1].Text = " ";
        }
        if (MenuControl.currentBRNum >= 10000)
        {
            // Each weapon needs at least 3 items and 9 labels in its arrays, and tempID is reused
            // as the counter for every loop.
            for (tempID = 0; tempID < 3; tempID++)
                blueredItem[tempID].SetControlState(UIButton.CONTROL_STATE.DISABLED);
            for (tempID = 0; tempID < 9; tempID++)
                blueredText[tempID].Text = " ";
        }
        if (MenuControl.currentFireNum >= 10000)
        {
            for (tempID = 0; tempID < 3; tempID++)
                fireItem[tempID].SetControlState(UIButton.CONTROL_STATE.DISABLED);
            for (tempID = 0; tempID < 9; tempID++)
                fireText[tempID].Text = " ";
        }
        if (MenuControl.currentGreenNum >= 10000)
        {
            for (tempID = 0; tempID < 3; tempID++)
                greenItem[tempID].SetControlState(UIButton.CONTROL_STATE.DISABLED);
            for (tempID = 0; tempID < 9; tempID++)
                greenText[tempID].Text = " ";
        }
        if (MenuControl.currentSandanNum >= 10000)
        {
            for (tempID = 0; tempID < 3; tempID++)
                sandanItem[tempID].SetControlState(UIButton.CONTROL_STATE.DISABLED);
            for (tempID = 0; tempID < 9; tempID++)
                sandanText[tempID].Text = " ";
        }
        if (MenuControl.currentWaveNum >= 10000)
        {
            for (tempID = 0; tempID < 3; tempID++)
                waveItem[tempID].SetControlState(UIButton.CONTROL_STATE.DISABLED);
            for (tempID = 0; tempID < 9; tempID++)
                waveText[tempID].Text = " ";
        }
        
    }
}
