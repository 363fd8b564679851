/*
 * Two enums naming gun firing modes and menu layout orientations.
 */
using UnityEngine;

public enum GunStyles { nonautomatic = 0, automatic = 1 }
public enum MenuStyle { horizontal = 0, vertical = 1 }
