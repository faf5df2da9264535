using Zallanex;
using Zallanex.Events;
using TalriTec.EventModel;
using TalriTec.Mvvm;
using TalriTec.Infrastructure;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;

using Services.GUIGenClass.Prefabs;
using System;
using Zallanex.Commands;
using Zallanex.Models;
using TalriTec.Managers;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// код здесь это просто пример вы можете его любым образом изменить т.е. манипулировать 
/// данными и т.п. не входя в рамки mvvm 
/// </summary>
public class MainGuiViewModel : ViewModelBase
{
	/// <summary>
	/// Public, so Unity serializes this field and it can be assigned on the scene object or prefab.
	/// </summary>
	public tk2dCamera	guiCamera;

	/// <summary>
	/// Empty override; nothing runs at start for this view model.
	/// </summary>
	protected override void OnStart()
    {
		
    }
}
