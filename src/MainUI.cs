/*
 * Declares an empty class with no fields, methods or behaviour at all.
 */
using UnityEngine;

public class MainUI
{
}
