/*
 * Describes the mailbox object type, taken from its admin data proto: name, scene and UI prefab
 * names, and the footprint as a list of cells.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class MailboxType : Assets.Arch.Mvc.Type
    {
        public MailboxType(MailboxType_Proto mailboxType)
        {
            
            // A missing proto is only logged. Shape becomes empty and the names stay null, so
            // later lookups must allow for that.
            if (mailboxType == null)
            {
                SystemInformationController.Debug("No mailboxType in Admin.json");
                Shape = new List<Vector3>();
                return;
            }
            Name = mailboxType.Name;
            PrefabForSceneName = mailboxType.PrefabForScene;
            PrefabForUIName = mailboxType.PrefabForUIName;

            Shape = new List<Vector3>();
            // The proto's Shape list must be non-null here, or the loop throws.
            for (int i = 0; i < mailboxType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(mailboxType.Shape[i]));
            }
        }

        
        public List<Vector3> Shape{get; private set;}
        public string PrefabForSceneName { get; private set; }

    }
}
