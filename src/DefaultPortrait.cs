using Ninject;
using UnityEngine;
using TalriTec;
using TalriTec.Mvvm;
using Zallanex.DataLayer.Config;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using TalriTec.EventModel;
using Zallanex.Utils;
using Mhl.Views;
using Mhl.Views.WindowParts;
using Mhl.Views.PlanetPortraits;
using Mhl.ViewModel.Common;
using Mhl.ViewModel.Space;
using Mhl.WindowCommands;
using Zallanex.Infrastructure.MapObjectLogic;
using Zallanex.Models.MapObjectLogic;
using TalriTec.ViewModel;

public class IdMeta : MonoBehaviour {
    public int id;
    public string comment;
	
}
