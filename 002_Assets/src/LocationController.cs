/*
 * Places a location in the scene from a prefab named by its item's type. After a successful base
 * instantiation, it requires a LocationView component, occupies its place and subscribes to the
 * item's volume and mute events. It then spawns each location point at the matching pivot. The
 * audio handlers act on the GameObject's AudioSource and do nothing while there is no GameObject.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;
using System;

public class LocationController : Assets.Entities.PlaceableController {
    private LocationView _locationView;

    public LocationController(Assets.Entities.LocationItem item, Assets.Arch.Mvc.Controller parent) : base(item, parent) {
        Prefab = Resources.Load<GameObject>(item.LocationType.PrefabForSceneName);
    }

    public override bool Instantiate() {
        var result = base.Instantiate();
        if (result) {
            InstantiateController();

            _locationView = GameObject.GetComponent<LocationView>();
            if (_locationView == null) {
                // A prefab without a LocationView fails here, after the base has already
                // instantiated it.
                throw new System.Exception("Location script missed!");
            }

            OccupyPlace();
            LinkEvents();
            InstantiatePoints();
        }

        return result;
    }

    private void InstantiatePoints() {
        var locationPoints = (Item as Assets.Entities.LocationItem).LocationPoints;

        // Point i uses pivot i, so LocationPointPivots needs at least as many entries as
        // LocationPoints.
        for (int i = 0; i < locationPoints.Count; i++) {
            var pointItem = locationPoints[i];
            var point = pointItem.GetController(this);
            point.Instantiate();
            point.GameObject.transform.position = _locationView.LocationPointPivots[i].position;
            // The Transform.parent setter keeps world position, so the point stays at the pivot
            // set just above.
            point.GameObject.transform.parent = GameObject.transform;
            point.Update();
        }
    }

    void VolumeChanged(float volume) {
        // Events from the item can arrive while no GameObject exists, and those are ignored.
        if(GameObject != null) {
            AudioSource source = GameObject.GetComponent<AudioSource>();
            source.volume = volume;
        }
    }

    void LocationSpecialSoundMuted(bool willBeMuted) {
        if (GameObject != null) {
            AudioSource source = GameObject.GetComponent<AudioSource>();
            source.mute = willBeMuted;
        }
    }

    public override void LinkEvents() {
        base.LinkEvents();
        var locationItem = (Item as Assets.Entities.LocationItem);
        locationItem.VolumeChanged += VolumeChanged;
        locationItem.LocationSoundMuted += LocationSpecialSoundMuted;
    }
}
