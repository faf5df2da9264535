/*
 * Holds only an inspector-assigned list of MonoBehaviour references in resources and adds no
 * behavior to ViewModelBase.
 */
using System.Collections.Generic;
using UnityEngine;
using TalriTec.Mvvm;
using TalriTec.EventModel;
using Zallanex.Events;
using TalriTec.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine.UI;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;

namespace Zallanex.ViewModels
{
	public class ResourcesBarViewModel : ViewModelBase
	{
		public List<MonoBehaviour> resources;
	}
}
