/*
 * Stele state built from its proto and paired with the stele type from admin data. It holds the
 * collected heads, finds or creates the scene's stele controller, and returns the installed heads
 * ordered by installation time.
 */
using System.Collections.Generic;
using System;

using Assets.Arch.Mvc;
using Assets.Trials;

using Assets.Common;


namespace Assets.Entities
{
    public class SteleItem: Item
    {
		public long Id { get; set; }
		public Vector3 Position { get; set; }
        public int StartTimeForRestore {get; set;}
		public List<SteleHeadItem> CollectedHeads {get; set;}

		public int SteleLevel {get; set;}
		public int MaxActiveHeads {get;set;}

        /// <summary>
        /// Installed-head capacity equals the stele level.
        /// </summary>
        public int MaxInstalledHeads
        {
			get{
				return SteleLevel;
			}
        }

		public SteleType SteleType { get; private set; }

        public SteleItem(SteleItem_Proto item)
        {
            // The type comes from admin data, not from the proto, so every SteleItem refers to the
            // same type object.
            SteleType = Toolbox.Instance.AdminData.SteleType;
            Id = item.Id;
            Position = new Vector3(item.Position);
            StartTimeForRestore = item.StartTimeForRestore;
            CollectedHeads = new List<SteleHeadItem>();
            if(item.CollectedHeads != null) {
                for(int i =0; i<item.CollectedHeads.Count;i++) {
                    CollectedHeads.Add(new SteleHeadItem(item.CollectedHeads[i]));
                }
            }
        }

        public SteleController GetController()
        {
            List<Controller> controllers = null;
            SceneController.GetBuildingsControllers(Toolbox.Instance.SceneController, ref controllers, new List<System.Type> { typeof(SteleController) }, false);
            // Returns the first stele controller found under the scene controller. If none is
            // found, a new controller is built under the scene controller and is not instantiated
            // here.
            if(controllers != null && controllers.Count>0)
            {
                return controllers[0] as SteleController;
            }else {
                return new SteleController(this, Toolbox.Instance.SceneController);
            }
        }

        public SteleDialogItem AsDialogItem()
        {
            return new SteleDialogItem(this);
        }

        public List<SteleHeadItem> GetCurInstalledHeads(bool sortByInstallationTime = true)
        {
          if (CollectedHeads != null)
          {
                // Keeps only installed heads in a new list, so sorting it leaves the order of
                // CollectedHeads unchanged.
                var result = CollectedHeads.FindAll(x => x.Installed == true);
                if (sortByInstallationTime)
                {
                    result.Sort(CompareHeads);
                }
                return result;
          }
          // Reached only if CollectedHeads was set to null through its public setter, because the
          // constructor always creates the list.
          return null;
        }

        int CompareHeads(SteleHeadItem h1, SteleHeadItem h2)
        {
            // Ascending order: a head installed at time 100 sorts before one installed at 200.
            return h1.InstallationTime.CompareTo(h2.InstallationTime);
        }

    }
}
