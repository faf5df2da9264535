/*
 * A single query: whether a given Quests value is among the current quests.
 */
using System;

using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.DataLayer.GeneratedAmf;
using UnityEngine;
using TalriTec.FancyAmf;

namespace Zallanex.Infrastructure
{
	public interface ICurrentQuests
	{
		Boolean HasQuest(Quests quest);
	}
}
