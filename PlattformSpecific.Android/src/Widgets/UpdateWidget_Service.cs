/*
 * Empty abstract RemoteViewsService base that widget row services derive from.
 */
using Android.Content;
using Android.Widget;
using PlattformSpecific.Android.Widgets;
using Java.IO;
using System;
using Environment = System.Environment;

namespace PlattformSpecific.Android.Widgets
{
    public abstract class UpdateWidget_Service : RemoteViewsService
    {

    }
}
