/*
 * Holds one resource entry (id, count and resource type) built from a proto record. The type is
 * looked up in the admin data's resource type rows by the proto's Type value.
 */
using Assets.Arch.Mvc;
using System;

namespace Assets.Entities
{
    public class ResourceItem : Item
    {
        public ResourceItem()
        {
            
        }

        public ResourceItem(ResourceItem_Proto resourceItem)
        {
            // A null proto leaves Id and Count at 0 and ResourceType null.
            if (resourceItem == null)
            {
                resourceItem = new ResourceItem_Proto();
            }
            else
            {
                Id = resourceItem.Id;
                Count = resourceItem.Count;

                ResourceType = MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.Rows[resourceItem.Type];
            }
        }

        public ResourceType ResourceType
        {
            get;
            set;
        }

        public int Id { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// Id and Count are copied as values, but the clone shares the same ResourceType object as
        /// the original.
        /// </summary>
        public ResourceItem Clone()
        {
            return new ResourceItem()
            {
                Id = Id,
                Count = Count,
                ResourceType = ResourceType
            };
        }
    }
}
