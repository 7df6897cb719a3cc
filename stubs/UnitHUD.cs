// Stand-in for UnitHUD, a component RangePowerButton only declares a field of: empty.
using UnityEngine;

public class UnitHUD : MonoBehaviour { }
