/*
 * Event that carries the producible type dropped into a manufacture's production, under a fixed
 * event name and a null second base argument.
 */
using UnityEngine;

using Assets.Entities;

namespace Assets.Arch.Events
{
    public class ManufactureProducingDroppedIntoEvent : Event
    {
        public ProducibleType Producible { get; protected set; }

        public ManufactureProducingDroppedIntoEvent(ProducibleType newProducible) : base("ManufactureProducingDroppedIntoEvent", null)
        {
            Producible = newProducible;
        }
    }
}
