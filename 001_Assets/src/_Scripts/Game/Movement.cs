/*
 * Signature for obstacle motion: it maps a time in seconds to an offset that LevelController adds
 * to the obstacle's base position.
 */
using UnityEngine;

public delegate Vector3 Movement(float time);
