/*
 * Item for a planted thing that only carries its planterable type; each GetController call builds
 * a new scene controller with the given parent.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    /// <summary>
    /// То, что посажено в грядку
    /// </summary>
    public class PlanterableItem : Item
    {
        public PlanterableType PlanterableType { get; private set; }

        public PlanterableItem(PlanterableType planterableType)
        {
            PlanterableType = planterableType;
        }

        public PlanterableController GetController(Controller parent)
        {
            return new PlanterableController(this, parent);
        }
    }
}
