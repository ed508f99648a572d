/*
 * Declares an empty class with no fields, methods or behavior.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

    public class UMengAnalysis_Mgr
    {

    }
