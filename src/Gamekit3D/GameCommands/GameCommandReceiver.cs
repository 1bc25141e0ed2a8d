/*
 * Keeps a list of handler callbacks for each command type. Register appends a handler's
 * OnInteraction, Remove takes it out again, and Receive calls every callback for a type in the
 * order it was registered.
 */
using Gamekit3D.GameCommands;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gamekit3D.GameCommands
{
    public class GameCommandReceiver : MonoBehaviour
    {
        Dictionary<GameCommandType, List<Action>> handlers = new Dictionary<GameCommandType, List<Action>>();

        /// <summary>
        /// Invokes every handler registered for the given command type.
        /// </summary>
        public void Receive(GameCommandType e)
        {
            List<Action> handler = null;
            // A command type with no registrations is ignored.
            if(handlers.TryGetValue(e, out handler))
            {
                foreach(var action in handler)
                {
                    action();
                }
            }
        }

        public void Register(GameCommandType type, GameCommandHandler handler)
        {
            List<Action> handlerActions = null;
            if(!handlers.TryGetValue(type, out handlerActions))
            {
                handlerActions = new List<Action>();
                handlers[type] = handlerActions;
            }

            handlerActions.Add(handler.OnInteraction);
        }

        public void Remove(GameCommandType type, GameCommandHandler handler)
        {
            // Delegates made from the same method on the same handler compare equal, so this
            // removes that handler's first entry. The type must already have a list from Register,
            // because the indexer does not create one.
            handlers[type].Remove(handler.OnInteraction);
        }
    }
}
