/*
 * Declares a class with no fields or methods, so it holds no state or behavior.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DoSharePrizeInfo
{
}
