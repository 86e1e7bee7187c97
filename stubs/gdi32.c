/* Stand-in for GetObjectType of Windows GDI (gdi32.DLL), the one GDI call that GDIPlusHelper
   makes. These machines have no metafile DCs, so every non-null handle is a plain DC. */
#define OBJ_DC 3

int GetObjectType(int hDC)
{
    return hDC != 0 ? OBJ_DC : 0;
}
