// Stand-in for Photon PUN's PhotonView: a networked object's id and owner, and RPCs run in-process by reflection.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public class PhotonView : MonoBehaviour
    {
        public int ViewID { get; set; }
        public Player Owner { get; internal set; }
        public ViewSynchronization Synchronization { get; set; }

        public bool IsMine => Owner != null && Owner.IsLocal;

        // All, AllBuffered and AllViaServer run the [PunRPC] method on this object's scripts now,
        // sent by the local player. Others and OthersBuffered are for the other clients only, and
        // there are none in-process, so nothing runs here.
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (target == RpcTarget.Others || target == RpcTarget.OthersBuffered)
            {
                return;
            }
            if (parameters == null)
            {
                parameters = new object[0];
            }
            PhotonMessageInfo info = new PhotonMessageInfo { Sender = PhotonNetwork.LocalPlayer };
            bool found = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                MethodInfo[] methods = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (MethodInfo method in methods)
                {
                    if (method.Name != methodName || !method.IsDefined(typeof(PunRPC), true))
                    {
                        continue;
                    }
                    object[] arguments = ArgumentsFor(method, parameters, info);
                    if (arguments == null)
                    {
                        continue;
                    }
                    found = true;
                    try
                    {
                        method.Invoke(behaviour, arguments);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            if (!found)
            {
                Debug.LogError("PhotonView with ID " + ViewID + " on " + name + ": no [PunRPC] method " + methodName + " taking " + parameters.Length + " argument(s).");
            }
        }

        // The arguments for method, or null when the parameters do not fit it. A PhotonMessageInfo
        // is appended when the method's last parameter takes one.
        private static object[] ArgumentsFor(MethodInfo method, object[] parameters, PhotonMessageInfo info)
        {
            ParameterInfo[] wanted = method.GetParameters();
            object[] given = parameters;
            // A string[] argument becomes the params array itself (array covariance); a method
            // taking that one array gets it back whole.
            if (wanted.Length == 1 && parameters.GetType() != typeof(object[]) && wanted[0].ParameterType.IsInstanceOfType(parameters))
            {
                given = new object[] { parameters };
            }
            bool takesInfo = wanted.Length > 0 && wanted[wanted.Length - 1].ParameterType == typeof(PhotonMessageInfo);
            int count = takesInfo ? wanted.Length - 1 : wanted.Length;
            if (given.Length != count)
            {
                return null;
            }
            for (int i = 0; i < count; i++)
            {
                Type type = wanted[i].ParameterType;
                bool fits = given[i] == null ? !type.IsValueType : type.IsInstanceOfType(given[i]);
                if (!fits)
                {
                    return null;
                }
            }
            if (!takesInfo)
            {
                return given;
            }
            object[] arguments = new object[wanted.Length];
            Array.Copy(given, arguments, count);
            arguments[count] = info;
            return arguments;
        }
    }
}
