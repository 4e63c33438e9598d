/*
 * Declares the config service's enumerations: audio track layout, sample rate, windowed or
 * fullscreen game mode, editor menu commands and network protocol. Every member has an explicit
 * value, so reordering members does not change their integer values.
 */
namespace SyleTec.MiveNor.MiveNorConfigService
{
 	 public enum TRACK
    {
        MONO = 0,
        STEREO = 1
    }
    public enum FREQUENCY
    {
        HZ11024 = 0,
        HZ22050 = 1,
        HZ44100 = 2
    }
    public enum GAMEMODE
    {
        WINDOW = 0,
        FULLSCREEN = 1
    }
    public enum MENUS
    {
        NEWPROJECT = 0,
        OPENPROJECT = 1,
        SAVEPROJECT = 2,
        EXPORTGAME = 3,
        EXITEDITOR = 4,
        COMBINGAME = 5,
        GAMECONFIG = 6,
        GLOBALSCRIPT = 7,
        ACTORSCRIPT = 8,
        CUSTOMVARSERVICE = 9,
        TESTGAME = 10,
        MCUPDATECHECK = 11,
        MCUNDO = 12,
        MCREDO = 13,
        MCGETMCDCRC = 14,
        MCGENERATETEMP = 15,
        MCLOADTEMP = 16,
        MCGLOBALCHECK = 17
    }
    public enum NET_PROTOCOL
    {
        TCP = 0,
        UDP = 1
    }
}
