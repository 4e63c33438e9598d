/*
 * Declares an internal class with no members and no behaviour.
 */
namespace SyleTec.MiveNor.MCListService
{
    class MCGetActorCurstomVarListService
    {
    }
}
