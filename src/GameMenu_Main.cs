/*
 * An empty MenuBase subclass that adds no behaviour of its own.
 */
using UnityEngine;

public class GameMenu_Main : MenuBase {
}
