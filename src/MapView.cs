/*
 * Map environment view; it sets its environment to Map and, when shown, the gameplay status to
 * OverworldMap.
 */
using QuadaTix.Framework;
using System.Collections.Generic;
using UnityEngine;

public class MapView : BaseView<MapView> {
    [SerializeField] public List<Transform> LockContainers;

    protected override void Start() {
        base.Start();
        gameEnvironment = GameEnvironment.Map;
    }

    public override void OnShow() {
        Singleton<Events>.Instance.GameplayStatus = GameplayStatus.OverworldMap;
    }
}
