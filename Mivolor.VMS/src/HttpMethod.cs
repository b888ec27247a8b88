/*
 * Names four HTTP verbs: Get, Post, Put and Delete, numbered zero to three.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum HttpMethod
    {
        Get,
        Post,
        Put,
        Delete
    }
}
