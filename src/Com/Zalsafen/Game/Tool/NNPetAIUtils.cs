using System.Collections;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.Tool
{
    /// <summary>
    /// Moves of a pet that its AI does not run by itself (the yard toys: YardSwimmingAI,
    /// YardTrapezeAI).
    /// </summary>
    public class NNPetAIUtils
    {
        /// <summary>
        /// Units a running pet goes in a second.
        /// </summary>
        public const float RUN_SPEED = 200f;

        public static void RunToTargetPosition(NNPetAI pet, Vector3 localPos, CallFunc callback)
        {
            RunToTargetPosition(pet, localPos, callback, null);
        }

        /// <summary>
        /// The pet runs to the position (in its parent's space), turned towards it, and once there
        /// callback is called with param; an earlier run of the pet stops.
        /// </summary>
        public static void RunToTargetPosition(NNPetAI pet, Vector3 localPos, CallFunc callback, object param)
        {
            if (pet == null)
            {
                return;
            }
            // The pet runs to one place at a time: the run it is on (to wander off after a toy)
            // gives way to this one.
            if (pet.runToTarget != null)
            {
                pet.StopCoroutine(pet.runToTarget);
            }
            pet.runToTarget = pet.StartCoroutine(Run(pet, localPos, callback, param));
        }

        private static IEnumerator Run(NNPetAI pet, Vector3 localPos, CallFunc callback, object param)
        {
            Transform tf = pet.transform;
            Vector3 dir = localPos - tf.localPosition;
            dir.y = 0f;
            if (dir.sqrMagnitude > 0.01f)
            {
                tf.localRotation = Quaternion.LookRotation(dir);
            }
            NAIUtils.PlayAnim(pet, "yd_run");
            while ((tf.localPosition - localPos).sqrMagnitude > 0.01f)
            {
                tf.localPosition = Vector3.MoveTowards(tf.localPosition, localPos, RUN_SPEED * Time.deltaTime);
                yield return null;
            }
            if (callback != null)
            {
                callback(param);
            }
        }
    }
}
