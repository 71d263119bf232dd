// Stand-in for UnityScript's UnityScript.Lang namespace: present only so `using UnityScript.Lang;` compiles.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
    }
}
