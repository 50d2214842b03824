<%@ Page Language="C#" Inherits="Norvofen.Web.WapPage" %>
<wml><card id="index" title="WAP"><p>手机版</p></card></wml>
