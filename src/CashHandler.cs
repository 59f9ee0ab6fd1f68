/*
 * Names the two cash operations, adding and subtracting, as enum values.
 */
using UnityEngine;
enum CashHandler
{
    Add,
    Subtract
}
