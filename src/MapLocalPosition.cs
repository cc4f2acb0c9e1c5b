/*
 * Map region extended with a master region and a player position transform.
 */
using UnityEngine;
using KeyTool;

public class MapLocalPosition : MapLocalRegion
{
// VARIABLES ===========================================================================
	public MapLocalRegion masterRegion;
	public Transform tPlayerRegionPosition;
}
