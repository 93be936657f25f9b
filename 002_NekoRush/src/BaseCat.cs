/*
 * Abstract cat base defining the Running and Idle state-name constants.
 */
using System;
using RushLib;

namespace NekoRush
{
    public abstract class BaseCat
    {
        public BaseCat ()
        {
        }
        
        public const String RUNNING = "Running";
        public const String IDLE = "Idle";
    }
}
