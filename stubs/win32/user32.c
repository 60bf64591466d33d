/* Stand-in for user32.dll's RegisterHotKey, which has no counterpart here: the hotkey is taken
   as registered. Nothing in the programs handles the hotkeys once registered. */
int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    return 1;
}
