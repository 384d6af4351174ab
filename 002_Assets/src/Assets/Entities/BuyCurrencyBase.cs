/*
 * Defines the shared data for a purchasable currency pack: an id, a name, a store cost pack, a
 * background image and a list of reward requirements. The constructors copy the rewards into a new
 * list, either from protos or from existing Requirement objects. AsProduct looks up the store
 * product that matches the cost pack for the current platform.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using Assets.Common;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public abstract class BuyCurrencyBase : Type
	{
		public int Id;
		public PackId_Proto CostPackId;
		public string BackgroundImage;
		public List<Requirement> Rewards;

		/// <summary>
		/// Builds one Requirement from each proto. The rewards list must not be null, because its
		/// Count is read.
		/// </summary>
		public BuyCurrencyBase(int id, string name, PackId_Proto cost, string backgroundImage, List<Requirement_Proto> rewards)
		{
			Id = id;
			Name = name;
			CostPackId = cost;
			BackgroundImage = backgroundImage;
			Rewards = new List<Requirement>();
			for (int i = 0; i < rewards.Count; i++)
			{
				Rewards.Add(new Requirement(rewards[i]));
			}
		}

		/// <summary>
		/// Builds a new Requirement from each source reward's type, element and count, so the
		/// Requirement objects are not shared with the source list.
		/// </summary>
		public BuyCurrencyBase(int id, string name, PackId_Proto cost, string backgroundImage, List<Requirement> rewards)
		{
			Id = id;
			Name = name;
			CostPackId = cost;
			BackgroundImage = backgroundImage;
			Rewards = new List<Requirement>();
			for (int i = 0; i < rewards.Count; i++)
			{
				Requirement r = rewards[i];
				Rewards.Add(new Requirement(r.Type, r.Element, r.Count));
			}
		}

		/// <summary>
		/// Returns null when the Toolbox has no payment manager; otherwise it returns the result of
		/// looking up the platform-dependent id of CostPackId.
		/// </summary>
		public Product AsProduct()
		{
			IAPPaymentManager iapManager = MonoSingleton<Toolbox>.Instance.PaymentManager;
			return iapManager == null ? null : iapManager.FindProductById(CostPackId.GetPlatformDependentId());
		}
	}
}
