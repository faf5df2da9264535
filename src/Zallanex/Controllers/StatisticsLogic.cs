/*
 * Declares StatisticsLogic as an empty class with no members or behavior.
 */
using System;
using Interlace;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Action = System.Action;
using Ninject;
using UnityEngine;

namespace Zallanex.Controllers
{
    public class StatisticsLogic
    {
    }
}
