/*
 * Converts a DropElement_Proto into a chance and a Requirement, and uses a default proto when
 * given null.
 */
namespace Assets.Entities
{
    public class DropElement
    {
        public DropElement() { }

        public DropElement(DropElement_Proto dropElement)
        {
            if (dropElement == null)
                dropElement = new DropElement_Proto();

            Chance = dropElement.Chance;
            Element = new Requirement(dropElement.Element);
        }

        public double Chance { get; set; }

        public Requirement Element { get; set; }
    }
}
