/*
 * Keeps a process-wide list of ImageWithZoom controls so that one call can cancel image loading in
 * every one still alive. The controls are held by weak references, so the list does not keep them
 * alive. Register and CancelImageLoading share one lock.
 */
using ObbeNex.Base;
using System;
using System.Collections.Generic;

namespace ObbeNex.Controls
{
    public static class CActiveImageWithZoomTasks
    {
        static object _lockobject = new object();
        static List<WeakReference<ImageWithZoom>> m_Images = new List<WeakReference<ImageWithZoom>>();
        public static void Register(ImageWithZoom vw)
        {
            lock (_lockobject)
            {
                // Walks backwards so that RemoveAt does not shift entries not yet checked;
                // controls already collected are dropped before each add.
                for (int i = m_Images.Count - 1; i >= 0; i--)
                {
                    WeakReference<ImageWithZoom> item = m_Images[i];
                    ImageWithZoom target = null;
                    if (!item.TryGetTarget(out target))
                    {
                        m_Images.RemoveAt(i);
                    }
                }

                m_Images.Add(new WeakReference<ImageWithZoom>(vw));
            }
        }

        public static void CancelImageLoading()
        {
            lock (_lockobject)
            {
                foreach (WeakReference<ImageWithZoom> item in m_Images)
                {
                    ImageWithZoom target = null;
                    if (item.TryGetTarget(out target))
                    {
                        target.CancelImageLoading();
                    }
                }
            }
        }

    }
}
