using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


namespace Gamekit3D.WorldBuilding
{
    [Serializable]
    public class Variations : MonoBehaviour
    {
        public float     minScale = 1;
        public float     maxScale = 1;
        public List<GameObject> gameObjects = new List<GameObject>();

        /// <summary>
        /// Unity calls Reset when the component is added, so the list starts with this object
        /// itself.
        /// </summary>
        void Reset() //this is called when added to a GameObject, make sure this is added as it is what we start with first
        {
            gameObjects.Add(gameObject);
        }
    }
}
