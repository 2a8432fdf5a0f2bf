/*
 * Serializable value bundling three ambient colors, a directional light color, and fog color and
 * density.
 */
using System;
using UnityEngine;

[Serializable]
public struct LightingSetup
{
    public Color m_ambientSkyColor;
    public Color m_ambientEquatorColor;
    public Color m_ambientGroundColor;
    public Color m_directionalColor;
    public Color m_fogColor;
    public float m_fogDensity;
}
