/*
 * An empty subclass of BasicShopTabViewModel that adds no members.
 */
using UnityEngine;
using Zallanex.DataLayer.GeneratedAmf;


public class ShopCloth2TabViewModel : BasicShopTabViewModel
{
}
