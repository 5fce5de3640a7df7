/*
 * Downloads URLs with WWW and calls each caller's handler once the request finishes or stalls too
 * long. Requests are queued by Load and polled each frame in Update. The component disables itself
 * when the queue is empty and is re-enabled by Load, so Unity stops calling Update while idle.
 * Stalls are timed per request from frame deltaTime. The limit is TIME_OUT on the static instance,
 * so the loader relies on one live instance set in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// timeOut is true when the request was given up for lack of progress. The WWW is then still
/// unfinished.
/// </summary>
public delegate void UrlLoadedHandler(WWW www, bool timeOut);

public class ResourceLoader : MonoBehaviour
{
    class LoadingResource
    {
        /// <summary>
        /// Progress gains below this count as no progress.
        /// </summary>
        static float EPSILON = 0.001f;

        public WWW www { get; private set; }
        public UrlLoadedHandler handler { get; private set; }
        private float prevProgress;
        private float timeWithoutProgress;
        public bool completed { get; private set; }
        private bool timeOut;

        public LoadingResource(string url, UrlLoadedHandler handler)
        {
            www = new WWW(url);
            this.handler = handler;
            prevProgress = 0;
            timeWithoutProgress = 0;
            completed = false;
        }

        public void Update()
        {
            if (www.isDone)
            {
                timeOut = false;
                completed = true;
            }
            else
            {
                // prevProgress moves only when the gain reaches EPSILON, so small gains add up.
                // From 0.5, a reading of 0.5004 still counts as stalled. Reaching 0.5011 resets
                // the stall timer.
                if (www.progress - prevProgress < EPSILON)
                {
                    timeWithoutProgress += Time.deltaTime;

                    // With TIME_OUT 1, more than one second of summed frame time without a 0.001
                    // gain ends the request as timed out.
                    if (timeWithoutProgress > ResourceLoader.instance.TIME_OUT)
                    {
                        timeOut = true;
                        completed = true;
                    }
                }
                else
                {
                    prevProgress = www.progress;
                    timeWithoutProgress = 0;
                }
            }
        }

        public bool TimeOut
        {
            get
            {
                return timeOut;
            }
        }
    }

    public static ResourceLoader instance = null;

    public float TIME_OUT = 1;

    LinkedList<LoadingResource> wwws;
    /// <summary>
    /// Completed requests collect here and are removed after the walk.
    /// </summary>
    List<LoadingResource> wwwsToRemove;

    void Awake()
    {
        instance = this;

        wwws = new LinkedList<LoadingResource>();
        wwwsToRemove = new List<LoadingResource>();
    }

    /// <summary>
    /// Needs Awake to have run, since that creates the queue.
    /// </summary>
    public void Load(string urlToLoad, UrlLoadedHandler handler)
    {
        wwws.AddLast(new LoadingResource(urlToLoad, handler));

        if (!enabled)
        {
            enabled = true;
        }
    }

    void Update()
    {
        // Walked by node, so a handler may Load or CancelLoad; a cancelled current node ends the
        // walk and the rest wait for the next frame.
        for (LinkedListNode<LoadingResource> node = wwws.First; node != null; node = node.Next)
        {
            LoadingResource loadingResource = node.Value;
            loadingResource.Update();

            if (loadingResource.completed)
            {
                // The handler runs on the frame the download finishes or times out. Removal is
                // deferred to after the walk.
                loadingResource.handler(loadingResource.www, loadingResource.TimeOut);
                wwwsToRemove.Add(loadingResource);
            }
        }

        if (wwwsToRemove.Count > 0)
        {
            foreach (LoadingResource lres in wwwsToRemove)
            {
                wwws.Remove(lres);
            }

            wwwsToRemove.Clear();

            // Disabling with an empty queue stops polling until the next Load.
            if (wwws.Count == 0)
            {
                enabled = false;
            }
        }
    }

    /// <summary>
    /// Stops and disposes only the first queued request with that exact URL. Its handler is never
    /// called.
    /// </summary>
    public void CancelLoad(string url)
    {
        for (LinkedListNode<LoadingResource> node = wwws.First; node != null; node = node.Next)
        {
            if (node.Value.www.url.Equals(url))
            {
                node.Value.www.Dispose();
                wwws.Remove(node);
                break;
            }
        }
    }
}
