/*
 * Turns requests to attach a GUI transform to a world transform into an event and does no work
 * itself. Subscribers get the GUI object, the world object and the offset. With no subscribers the
 * call is dropped.
 */
using System;
using Zallanex;
using Zallanex.Managers;
using UnityEngine;

namespace Zallanex.Services
{
    public class ProjectionService : IProjectionService
    {
        public ProjectionService()
        {
        }

        public event EventHandler<ProjectionServiceEventArgs> OnAddGuiProjectionToIsometricObject;

        public void AddGuiProjectionToIsometricObject(Transform guiObject, Transform worldObject, Vector3 offset)
        {
            if (OnAddGuiProjectionToIsometricObject != null)
            {
                OnAddGuiProjectionToIsometricObject(this,
                    new ProjectionServiceEventArgs
                    {
                        GuiObject = guiObject,
                        IsometricObject = worldObject,
                        Offset = offset
                    });
            }
        }

        /// <summary>
        /// Uses a zero offset.
        /// </summary>
        public void AddGuiProjectionToIsometricObject(Transform guiObject, Transform worldObject)
        {
            AddGuiProjectionToIsometricObject(guiObject, worldObject, Vector3.zero);
        }
    }
}
