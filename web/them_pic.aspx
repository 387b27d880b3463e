<%@ Page Language="C#" Inherits="them_pic" %>
