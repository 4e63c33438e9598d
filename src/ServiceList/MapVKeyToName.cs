/*
 * Turns a VirtualKeys value into a short lowercase display name. A static constructor fills a
 * private Hashtable once, keyed by the boxed enum values, and GetName only reads from it
 * afterwards; nothing else writes to the table. Every named VirtualKeys member has an entry, so
 * GetName returns a non-null string for any of them, and null for an integer cast to VirtualKeys
 * that matches no entry.
 */
using System;
using System.Collections;

namespace SyleTec.MiveNor.ServiceList
{
    public static class MapVKeyToName
    {
        /// <summary>
        /// Keys are boxed VirtualKeys, not ints. Hashtable compares boxed values by type as well as
        /// value, so a lookup with a plain int such as 0x41 would miss the entry stored for VK_A.
        /// </summary>
        static private Hashtable m_vkeyNames;

        /// <summary>
        /// The runtime runs this once, before the first call to GetName, so callers never see a
        /// partly filled table. Assigning through the indexer replaces an existing entry rather
        /// than throwing on a repeated key.
        /// </summary>
        static MapVKeyToName()
        {
            m_vkeyNames = new Hashtable();
            /*
             * 定义虚拟键名。
             */
            m_vkeyNames[VirtualKeys.VK_BACK] = "backspace";
            m_vkeyNames[VirtualKeys.VK_TAB] = "tab";
            m_vkeyNames[VirtualKeys.VK_CLEAR] = "clear";
            m_vkeyNames[VirtualKeys.VK_RETURN] = "return";
           
            m_vkeyNames[VirtualKeys.VK_SPACE] = "space";
            // Punctuation keys map to a single-character name rather than a word.
            m_vkeyNames[VirtualKeys.VK_APOSTROPHE] = "'";

            m_vkeyNames[VirtualKeys.VK_COMMA] = ",";
            m_vkeyNames[VirtualKeys.VK_MINUS] = "-";
            m_vkeyNames[VirtualKeys.VK_PERIOD] = ".";
            m_vkeyNames[VirtualKeys.VK_SLASH] = "/";
            m_vkeyNames[VirtualKeys.VK_0] = "0";
            m_vkeyNames[VirtualKeys.VK_1] = "1";
            m_vkeyNames[VirtualKeys.VK_2] = "2";
            m_vkeyNames[VirtualKeys.VK_3] = "3";
            m_vkeyNames[VirtualKeys.VK_4] = "4";
            m_vkeyNames[VirtualKeys.VK_5] = "5";
            m_vkeyNames[VirtualKeys.VK_6] = "6";
            m_vkeyNames[VirtualKeys.VK_7] = "7";
            m_vkeyNames[VirtualKeys.VK_8] = "8";
            m_vkeyNames[VirtualKeys.VK_9] = "9";
            m_vkeyNames[VirtualKeys.VK_SEMICOLON] = ";";
            m_vkeyNames[VirtualKeys.VK_EQUALS] = "=";
            m_vkeyNames[VirtualKeys.VK_LBRACKET] = "[";
            m_vkeyNames[VirtualKeys.VK_BACKSLASH] = "\\";
            m_vkeyNames[VirtualKeys.VK_RBRACKET] = "]";
            // VK_GRAVE and VK_BACKTICK are both 0xC0, so they are one key here; the second line
            // overwrites the first with the same "`".
            m_vkeyNames[VirtualKeys.VK_GRAVE] = "`";
            m_vkeyNames[VirtualKeys.VK_BACKTICK] = "`";
            // Letters are named in lowercase only; the table holds no shifted form.
            m_vkeyNames[VirtualKeys.VK_A] = "a";
            m_vkeyNames[VirtualKeys.VK_B] = "b";
            m_vkeyNames[VirtualKeys.VK_C] = "c";
            m_vkeyNames[VirtualKeys.VK_D] = "d";
            m_vkeyNames[VirtualKeys.VK_E] = "e";
            m_vkeyNames[VirtualKeys.VK_F] = "f";
            m_vkeyNames[VirtualKeys.VK_G] = "g";
            m_vkeyNames[VirtualKeys.VK_H] = "h";
            m_vkeyNames[VirtualKeys.VK_I] = "i";
            m_vkeyNames[VirtualKeys.VK_J] = "j";
            m_vkeyNames[VirtualKeys.VK_K] = "k";
            m_vkeyNames[VirtualKeys.VK_L] = "l";
            m_vkeyNames[VirtualKeys.VK_M] = "m";
            m_vkeyNames[VirtualKeys.VK_N] = "n";
            m_vkeyNames[VirtualKeys.VK_O] = "o";
            m_vkeyNames[VirtualKeys.VK_P] = "p";
            m_vkeyNames[VirtualKeys.VK_Q] = "q";
            m_vkeyNames[VirtualKeys.VK_R] = "r";
            m_vkeyNames[VirtualKeys.VK_S] = "s";
            m_vkeyNames[VirtualKeys.VK_T] = "t";
            m_vkeyNames[VirtualKeys.VK_U] = "u";
            m_vkeyNames[VirtualKeys.VK_V] = "v";
            m_vkeyNames[VirtualKeys.VK_W] = "w";
            m_vkeyNames[VirtualKeys.VK_X] = "x";
            m_vkeyNames[VirtualKeys.VK_Y] = "y";
            m_vkeyNames[VirtualKeys.VK_Z] = "z";
            m_vkeyNames[VirtualKeys.VK_DELETE] = "delete";
            // Keypad keys are wrapped in brackets to keep them apart from the main keys:
            // VK_NUMPAD5 (0x65) gives "[5]", while VK_5 (0x35) gives "5".
            m_vkeyNames[VirtualKeys.VK_NUMPAD0] = "[0]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD1] = "[1]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD2] = "[2]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD3] = "[3]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD4] = "[4]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD5] = "[5]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD6] = "[6]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD7] = "[7]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD8] = "[8]";
            m_vkeyNames[VirtualKeys.VK_NUMPAD9] = "[9]";
            m_vkeyNames[VirtualKeys.VK_DECIMAL] = "[.]";
            m_vkeyNames[VirtualKeys.VK_DIVIDE] = "[/]";
            m_vkeyNames[VirtualKeys.VK_MULTIPLY] = "[*]";
            m_vkeyNames[VirtualKeys.VK_SUBTRACT] = "[-]";
            m_vkeyNames[VirtualKeys.VK_ADD] = "[+]";
            m_vkeyNames[VirtualKeys.VK_UP] = "up";
            m_vkeyNames[VirtualKeys.VK_DOWN] = "down";
            m_vkeyNames[VirtualKeys.VK_RIGHT] = "right";
            m_vkeyNames[VirtualKeys.VK_LEFT] = "left";
            m_vkeyNames[VirtualKeys.VK_INSERT] = "insert";
            m_vkeyNames[VirtualKeys.VK_HOME] = "home";
            m_vkeyNames[VirtualKeys.VK_END] = "end";
            m_vkeyNames[VirtualKeys.VK_PRIOR] = "page up";
            m_vkeyNames[VirtualKeys.VK_NEXT] = "page down";
            // Function keys run from f1 to f15, matching the fifteen members VK_F1 to VK_F15 (0x70
            // to 0x7E).
            m_vkeyNames[VirtualKeys.VK_F1] = "f1";
            m_vkeyNames[VirtualKeys.VK_F2] = "f2";
            m_vkeyNames[VirtualKeys.VK_F3] = "f3";
            m_vkeyNames[VirtualKeys.VK_F4] = "f4";
            m_vkeyNames[VirtualKeys.VK_F5] = "f5";
            m_vkeyNames[VirtualKeys.VK_F6] = "f6";
            m_vkeyNames[VirtualKeys.VK_F7] = "f7";
            m_vkeyNames[VirtualKeys.VK_F8] = "f8";
            m_vkeyNames[VirtualKeys.VK_F9] = "f9";
            m_vkeyNames[VirtualKeys.VK_F10] = "f10";
            m_vkeyNames[VirtualKeys.VK_F11] = "f11";
            m_vkeyNames[VirtualKeys.VK_F12] = "f12";
            m_vkeyNames[VirtualKeys.VK_F13] = "f13";
            m_vkeyNames[VirtualKeys.VK_F14] = "f14";
            m_vkeyNames[VirtualKeys.VK_F15] = "f15";
            m_vkeyNames[VirtualKeys.VK_NUMLOCK] = "numlock";
            m_vkeyNames[VirtualKeys.VK_CAPITAL] = "caps lock";
            m_vkeyNames[VirtualKeys.VK_SCROLL] = "scroll lock";
            // Left and right modifier keys get separate names; there is no single shift, ctrl or
            // alt entry.
            m_vkeyNames[VirtualKeys.VK_RSHIFT] = "right shift";
            m_vkeyNames[VirtualKeys.VK_LSHIFT] = "left shift";
            m_vkeyNames[VirtualKeys.VK_RCONTROL] = "right ctrl";
            m_vkeyNames[VirtualKeys.VK_LCONTROL] = "left ctrl";
            m_vkeyNames[VirtualKeys.VK_RMENU] = "right alt";
            m_vkeyNames[VirtualKeys.VK_LMENU] = "left alt";
            // The Windows keys are given the name "super".
            m_vkeyNames[VirtualKeys.VK_RWIN] = "right super";
            m_vkeyNames[VirtualKeys.VK_LWIN] = "left super";
            m_vkeyNames[VirtualKeys.VK_HELP] = "help";
            // VK_PRINT and VK_SNAPSHOT are different keys that share the name "print screen", so a
            // name does not always identify a single key.
            m_vkeyNames[VirtualKeys.VK_PRINT] = "print screen";
            m_vkeyNames[VirtualKeys.VK_SNAPSHOT] = "print screen";
            m_vkeyNames[VirtualKeys.VK_CANCEL] = "break";
            m_vkeyNames[VirtualKeys.VK_APPS] = "menu";
        }

        /// <summary>
        /// Looks the key up in the table and casts the result to String. A value with no entry
        /// yields null: (VirtualKeys)0x01 returns null, while VK_A returns "a".
        /// </summary>
        static public String GetName(VirtualKeys _vKey)
        {
            return (String)m_vkeyNames[_vKey];
        }
    }
}
