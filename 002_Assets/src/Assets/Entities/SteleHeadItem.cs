/*
 * Copies a stele head from its proto: id, title, installed flag, installation time and the ids of
 * players who touched it.
 */
using Assets.Arch.Mvc;
using System.Collections.Generic;


namespace Assets.Entities
{
    public class SteleHeadItem: Item
    {
        public long Id;
        public string Title;
        public List<string> TouchedPlayersIds;
        public bool Installed;
        public int InstallationTime;

        public SteleHeadItem(Stelehead_Proto item)
        {
            Id = item.Id;
            Title = item.Title;
            Installed = item.Installed;
            InstallationTime = item.InstallationTime;
            // The list is always created, so a null proto list gives an empty list rather than
            // null.
            TouchedPlayersIds = new List<string>();
            if(item.TouchedPlayerIds != null)
            {
                TouchedPlayersIds.AddRange(item.TouchedPlayerIds);
            }
        }
    }
}
