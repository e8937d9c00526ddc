/*
 * Declares a parameterless, void-returning callback type for click actions.
 */
using UnityEngine;

public delegate void ActionClickHandler ();
