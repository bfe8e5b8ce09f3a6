/*
 * Public callback type that receives one int, passed as RetBtn.
 */
namespace FboitesDiverses;

public delegate void TPanelBoutonsProc(int RetBtn);
