/*
 * Base class for the reservation wizard pages, giving ReserveDialog two hooks that subclasses may
 * override. isValid gates the Next button and here always allows moving on.
 * DisableStaticConfiguration is called on every page while a recording is capturing and here does
 * nothing.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace RadioRecorder.Wizard
{
  public class wizardPageBase : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.Container components = null;

    public wizardPageBase()
    {
      // この呼び出しは Windows.Forms フォーム デザイナで必要です。
      InitializeComponent();
    }

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    public virtual bool isValid()
    {
      return true;
    }
    public virtual void DisableStaticConfiguration()
    {
    }

    #region コンポーネント デザイナで生成されたコード
    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion
  }
}
