/*
 * Clothes shop item that asks its owner to dress the preview through m_eventDress, both after a
 * buy and on the dress button. It marks itself when the previewed outfit contains its clothes. A
 * bought item is also equipped on the current player character.
 */
using System;
using System.Diagnostics;
using TalriTec.Mvvm;
using Zallanex;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Zallanex.ViewModels;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopCloth2ItemViewModel : BasicShopItemViewModel
{
    public Button m_dressButton;
    public event EventHandler m_eventDress;

    protected override void OnPostAwake()
    {
        base.OnPostAwake();

        m_dressButton.onClick.AddListener(OnPressDress);
    }

    /// <summary>
    /// Returns the shop item and shows m_bought if any non-null entry of arClothes has the id of
    /// one of this item's clothes; otherwise it hides m_bought and returns null.
    /// </summary>
    public Items OnChangePreview(Clothes[] arClothes)
    {
        bool isCurrent = false;

        foreach (var item in arClothes)
        {
            foreach (var shop in m_shopItem.ClothesItem)
            {
                if (item != null)
                {
                    if (item.id == shop.id)
                    {
                        isCurrent = true;
                        // Exits only the inner loop; the check below stops the outer one.
                        break;
                    }
                }
            }

            if (isCurrent) break;
        }

        m_bought.SetActive(isCurrent);
        if (isCurrent)
        {
            return this.m_shopItem;
        }
        return null;
    }

    protected override void OnPressBuy()
    {
        base.OnPressBuy();

        if (m_eventDress != null)
        {
            m_eventDress(this, null);
        }
    }

    private void OnPressDress()
    {
        try
        {
            if (m_eventDress != null) { m_eventDress(this, null); }

            if (m_shopItem.IsBought)
            {
                var gameLogic = NiftyInsert.Get<IGameLogic>() as GameLogic;
                // Looks up the inventory item by the shop item's id and dresses each of its
                // clothes into the equipment.
                var item = gameLogic.CurrentPlayerCharacter.m_inventory.FindById(m_shopItem.id);

                foreach (Clothes cloth in m_shopItem.ClothesItem)
                {
                    gameLogic.CurrentPlayerCharacter.m_equipment.Dress(item, cloth);
                }
            }
        }
        catch (Exception excep)
        {
            UnityEngine.Debug.LogError(excep.ToString());
        }
    }
}
