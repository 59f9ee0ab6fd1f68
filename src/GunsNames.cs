/*
 * Lists five weapon names as enum values, from M1911 to Katana.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
enum GunsNames
{
    M1911,
    ShotGun,
    MP5,
    M4,
    Katana
}
