/*
 * Four hero dress levels, and a view that shows a hero by id with a dress.
 */
using System;

using 
UnityEngine;

namespace Zallanex.Infrastructure
{
	public enum HeroDress
	{
		Naked,
		Vest,
		Shirt,
		Suit,
	}

	public interface IHeroView
	{
		void ShowCharacter(Int32 heroId);

		void HideCharacter();

		HeroDress Dress { get; set; }
	}
}
