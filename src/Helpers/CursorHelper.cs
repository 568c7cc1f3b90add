/*
 * Hides and locks the cursor, or shows and frees it, through Unity's global Cursor settings.
 */
using UnityEngine;

namespace Helpers {
    public static class CursorHelper {
        public static void LockCursor() {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }

        public static void UnlockCursor() {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
