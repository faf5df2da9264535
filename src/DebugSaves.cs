/*
 * Empty component that only requires a CanvasGroup on its GameObject.
 */
using TalriTec.Mvvm;
using Zallanex.DataLayer;
using Zallanex.DataLayer.JsTree;
using Zallanex.Events;
using Zallanex.Extensions;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.Services;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class DebugSaves : MonoBehaviour
{
}
