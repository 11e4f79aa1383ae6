/*
 * Supplies callers with an in-process cache through the ICache interface.
 */
namespace LorbeRia.Cache.Factory {
    public class Cache {
        public static LorbeRia.Cache.Interface.ICache CreateInstance() {
            // Each call constructs a fresh cache; instances aren't shared.
            return new LorbeRia.Cache.InProc.Cache();
        }
    }
}
