/*
 * Empty bank tab that adds nothing to BasicShopTabViewModel.
 */
using Zallanex.DataLayer.GeneratedAmf;

public class BankTabViewModel : BasicShopTabViewModel
{

}
