/*
 * A TankFactory subclass that adds no behavior of its own.
 */
using UnityEngine;

public class SelfPlaneFactory : TankFactory {
}
