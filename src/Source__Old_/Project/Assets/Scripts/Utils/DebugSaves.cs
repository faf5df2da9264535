using TalriTec.Mvvm;
using TalriTec.NativeBridge.Facebook;
using Zallanex.Configs;
using Zallanex.DataLayer;
using Zallanex.DataLayer.JsTree;
using Zallanex.Events;
using Zallanex.Extensions;
using Zallanex.Extensions.Collections;
using Zallanex.Feature.Resources.Database.StaticDB;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.Models.Shops;
using Zallanex.Services;
using SimpleDataVault;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class DebugSaves : MonoBehaviour
{
}
